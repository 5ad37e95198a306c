using UnityEngine;

namespace Profile
{
	public abstract class IInputBlock
	{
		// ロック
		public abstract void Lock();

		// ロック解除
		public abstract void Unlock();

		// ロック強制解除
		// ret < 0  : 失敗
		// ret = 0  : ロックをかけていなかった
		// ret > 0  : ロックをかけていた
		public abstract int UnlockForce();

		// 強制解除したロック回数分ロックをかける
		public abstract void RestoreLock(int count);

		protected IInputBlock()
		{
		}
	}

	/// <summary>
	/// Blocks input by showing a button object, so an active object means locked. Lock and Unlock
	/// keep no nesting count, and UnlockForce here reports the state and then deactivates
	/// the object.
	/// </summary>
	public class CInputBlock_UIButton : IInputBlock
	{
		private UIButton m_Button;

		public CInputBlock_UIButton( UIButton button ) 
		{
			m_Button = button ;
		}

		// ロック
		public override void Lock()
		{
			if ( m_Button == null )
			{
				return ;
			}
			m_Button.gameObject.SetActive(true);
		}

		// ロック解除
		public override void Unlock()
		{
			if ( m_Button == null )
			{
				return ;
			}
			m_Button.gameObject.SetActive(false);
		}
		
		// ロック強制解除
		// ret < 0  : 失敗
		// ret = 0  : ロックをかけていなかった
		// ret > 0  : ロックをかけていた
		public override int UnlockForce()
		{
			if ( m_Button == null )
			{
				return 0;
			}
			
			int ret = (m_Button.gameObject.activeSelf == true)? 1: 0;
			m_Button.gameObject.SetActive(false);
			return ret;
		}
		
		// 強制解除したロック回数分ロックをかける
		public override void RestoreLock(int count)
		{
			if ( m_Button == null )
			{
				return ;
			}
			
			bool onoff;
			// Any positive count reactivates the blocker. Zero or a negative count deactivates it.
			if (count > 0)
			{
				onoff = true;
			}
			else
			{
				onoff = false;
			}
			m_Button.gameObject.SetActive(onoff);
		}
	}	

	/// <summary>
	/// Works through UIManager's own lock state, so each Lock must be matched by one Unlock.
	/// </summary>
	public class CInputBlock_Default : IInputBlock
	{
		public CInputBlock_Default()
		{
		}
		
		// ボタンをオフ
		public override void Lock()
		{
			if ( UIManager.instance == null )
			{
				return ;
			}

			UIManager.instance.LockInput();
		}
		
		// ボタンをオン
		public override void Unlock()
		{
			if ( UIManager.instance == null )
			{
				return ;
			}

			UIManager.instance.UnlockInput();
		}

		// ロック強制解除
		// ret < 0  : 失敗
		// ret = 0  : ロックをかけていなかった
		// ret > 0  : ロックをかけていた
		public override int UnlockForce()
		{
			if ( UIManager.instance == null )
			{
				return 0;
			}

			int count = 0;
			// Unlocks until blockInput clears and counts the calls, so RestoreLock(count) can put
			// back the same number of locks.
			while( UIManager.instance.blockInput )
			{
				UIManager.instance.UnlockInput();
				count ++;
			}

			return count;
		}

		// 強制解除したロック回数分ロックをかける
		public override void RestoreLock(int count)
		{
			if ( UIManager.instance == null )
			{
				return ;
			}

			// A count of zero or less adds no locks.
			for( int i = 0 ; i < count ; ++ i )
			{
				UIManager.instance.LockInput();
			}
		}
	}
}
