namespace Shop
{
	using UnityEngine;

	/// <summary>
	/// 入力待機ロック抽象クラス
	/// </summary>
	public abstract class IInputBlock
	{
		/// <summary>
		/// 入力待機ロックの抽象メソッド
		/// </summary>
		public abstract void Lock();

		/// <summary>
		/// 入力待機アンロックの抽象メソッド
		/// </summary>
		public abstract void Unlock();

		/// <summary>
		/// 入力待機強制アンロックの抽象メソッド
		/// </summary>
		public abstract int UnlockForce();

		/// <summary>
		/// 入力待機復帰の抽象メソッド
		/// </summary>
        /// <param name="count">回復するロック数</param>
		public abstract void RestoreLock(int count);
	}

	/// <summary>
	/// UIButton用入力待機ロッククラス
	/// </summary>
	public class CInputBlock_UIButton : IInputBlock
	{
		/// <summary>
		/// 入力待機を制御するUIButton
		/// </summary>
		private UIButton m_Button;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="button">入力待機を制御するUIButton</param>
		public CInputBlock_UIButton(UIButton button)
		{
			m_Button = button;
		}

		/// <summary>
		/// 入力待機ロックのメソッド
		/// </summary>
		public override void Lock()
		{
			if (this.m_Button == null)
			{
				return;
			}
			this.m_Button.gameObject.SetActive(true);
		}

		/// <summary>
		/// 入力待機アンロックのメソッド
		/// </summary>
		public override void Unlock()
		{
			if (this.m_Button == null)
			{
				return;
			}
			this.m_Button.gameObject.SetActive(false);
		}

		/// <summary>
		/// 強制完全アンロックのメソッド
		/// </summary>
		/// <returns>強制アンロックすることにより解除したロックの数</returns>
		public override int UnlockForce()
		{
			if (this.m_Button == null)
			{
				return 0;
			}
			// A single button holds at most one lock, so the count returned is 0 or 1.
			int ret = this.m_Button.gameObject.activeSelf ? 1 : 0;
			this.m_Button.gameObject.SetActive(false);
			return ret;
		}

		/// <summary>
		/// 入力待機復帰のメソッド
		/// </summary>
		/// <param name="count">回復するロック数</param>
		public override void RestoreLock(int count)
		{
			if (this.m_Button == null)
			{
				return;
			}
			bool active;
			// Any positive count restores the single lock; zero or negative leaves it released.
			if (count > 0)
			{
				active = true;
			}
			else
			{
				active = false;
			}
			this.m_Button.gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// 汎用入力待機ロッククラス
	/// </summary>
	public class CInputBlock_Default : IInputBlock
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CInputBlock_Default()
		{
		}

		/// <summary>
		/// 入力待機ロックのメソッド
		/// </summary>
		public override void Lock()
		{
			if (UIManager.instance == null)
			{
				return;
			}
			UIManager.instance.LockInput();
		}

		/// <summary>
		/// 入力待機アンロックのメソッド
		/// </summary>
		public override void Unlock()
		{
			if (UIManager.instance == null)
			{
				return;
			}
			UIManager.instance.UnlockInput();
		}

		/// <summary>
		/// 強制完全アンロックのメソッド
		/// </summary>
		/// <returns>強制アンロックすることにより解除したロックの数</returns>
		public override int UnlockForce()
		{
			if (UIManager.instance == null)
			{
				return 0;
			}
			// Unlocks until blockInput is false and counts each call, so passing the result to
			// RestoreLock re-applies the same number of locks.
			int ret = 0;
			while (UIManager.instance.blockInput == true)
			{
				UIManager.instance.UnlockInput();
				ret++;
			}
			return ret;
		}

		/// <summary>
		/// 入力待機復帰のメソッド
		/// </summary>
		/// <param name="count">回復するロック数</param>
		public override void RestoreLock(int count)
		{
			if (UIManager.instance == null)
			{
				return;
			}
			// A count of zero or less applies no locks.
			for (int i = 0; i < count; i++)
			{
				UIManager.instance.LockInput();
			}
		}
	}
}
