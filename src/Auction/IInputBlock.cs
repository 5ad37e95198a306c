/*
 * Models an input lock that can be taken, released, force-released and put back. The UIButton
 * variant treats an active full-screen button object as the lock, so it only ever reports a depth
 * of 0 or 1. The default variant forwards to the UI manager's counted lock. Its UnlockForce
 * releases until blockInput clears and returns how many releases that took, so RestoreLock can
 * lock the same number of times. Each method of both variants does nothing when its target is
 * null.
 */
using UnityEngine;

namespace Auction {
	public abstract class IInputBlock {
		public abstract void Lock();
		public abstract void Unlock();
		public abstract int UnlockForce();
		public abstract void RestoreLock(int count);
	}

	public class CInputBlock_UIButton : IInputBlock {
		private UIButton m_Button;
		
		public CInputBlock_UIButton(UIButton button) {
			m_Button = button;
		}
		
		public override void Lock() {
			if (m_Button == null) {
				return;
			}
			m_Button.gameObject.SetActive(true);
		}
		public override void Unlock() {
			if (m_Button == null) {
				return;
			}
			m_Button.gameObject.SetActive(false);
		}
		public override int UnlockForce() {
			if (m_Button == null) {
				return 0;
			}
			// Depth is 1 only if the button is actually visible in the hierarchy; an inactive
			// parent also yields 0.
			int count = m_Button.gameObject.activeInHierarchy ? 1 : 0;
			m_Button.gameObject.SetActive(false);
			return count;
		}
		
		public override void RestoreLock (int count)
		{
			if (m_Button == null) {
				return;
			}

			if (count > 0) {
                m_Button.gameObject.SetActive(true);
			} else {
                m_Button.gameObject.SetActive(false);
			}
		}
	}
	
	public class CInputBlock_Default : IInputBlock {
		public override void Lock() {
			if (UIManager.instance == null) {
				return;
			}
			UIManager.instance.LockInput();
		}
		
		public override void Unlock() {
			if (UIManager.instance == null) {
				return;
			}
			UIManager.instance.UnlockInput();
		}
		
		
		public override int UnlockForce() {
			if (UIManager.instance == null) {
				return 0;
			}
			
			int count = 0;
			// Each UnlockInput is assumed to lower the manager's depth; for example, two nested
			// locks give count 2, which RestoreLock later re-applies.
			while (UIManager.instance.blockInput) {
				UIManager.instance.UnlockInput();
				count++;
			}
			
			return count;
		}
		
		public override void RestoreLock (int count)
		{
			if (UIManager.instance == null) {
				return;
			}
			
			for (int i = 0; i < count; i++) {
				UIManager.instance.LockInput();
			}
		}
	}
}
