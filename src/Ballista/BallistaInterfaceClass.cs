/*
 * Defines what a network call and an input blocker must provide so that one shared access routine
 * can drive any request. A request exposes its response object through GetCIResponse, and the
 * res_code, error and type properties read and write straight through to that object. IsError
 * treats any nonzero res_code as failure. The input blockers let the access routine lift a block
 * while an error dialog shows: UnlockForce releases it fully and returns a count, and RestoreLock
 * reapplies it from that count.
 */
namespace Ballista 
{
	//----------------------------------------------------
	// 汎用
	//----------------------------------------------------
	public abstract class INetAccessRequest
	{
		
		//-----------------------
		// プロパティ
		//-----------------------
		public int res_code{
			// Each accessor calls GetCIResponse, so an implementation has to return a non-null
			// object, and the same one on every call, or values written here are lost.
			get { return GetCIResponse().res_code; }
			set { GetCIResponse().res_code = value;    }
		}
		
		public string error{
			get { return GetCIResponse().error;    }
			set { GetCIResponse().error = value;    }
		}
		
		public ServerConst.RESPONSE_TYPE type{
			get { return GetCIResponse().type;    }
			set { GetCIResponse().type = value;    }
		}

		//-----------------------
		// メソッド
		//-----------------------
		public bool IsError() { return 0 != this.res_code; }
		/// <summary>
		/// Resets only the code; error and type keep their last values, so error is meaningful only
		/// while IsError is true.
		/// </summary>
		public void Clear() { this.res_code = 0; }	// エラーをクリア
		
		// レスポンス構造体取得
		public abstract CIResponse		GetCIResponse();
		
		// 通信インスタンス生成
		public abstract ServerWebRequest		CreateRequest(ServerWebRequest.ResponseDelegate dlgt);
		
		/// <summary>
		/// リクエストファイルをロードします
		/// </summary>
		public abstract string LoadResponseFile();		// デバック用
		
		/// <summary>
		/// レスポンスデータ解析
		/// </summary>
		public abstract void Parse( System.Collections.Generic.Dictionary<string, object> dict );

		/// <summary>
		/// When an override returns true, the access routine reads LoadResponseFile instead of
		/// contacting the server, whatever its own dummy switch says.
		/// </summary>
		public virtual bool ForceDumyAccess() { return false; }
		
	};
	
	public abstract class IInputBlock
	{
		public abstract void Lock();
		public abstract void Unlock();
		public abstract int UnlockForce();
		public abstract void RestoreLock(int count);
	};	

	//----------------------------------------------------
	// ボタンによる入力ブロック
	//----------------------------------------------------
	public class CInputBlock_UIButton : IInputBlock
	{
		/// <summary>
		/// Lock shows this button's object and Unlock hides it, so the active button is the block
		/// itself; with a null button every method does nothing and UnlockForce returns 0.
		/// </summary>
		private UIButton m_Button;

		public CInputBlock_UIButton(UIButton button)
		{
			m_Button = button;
		}

		public override void Lock()
		{
			if (m_Button == null) return;
			m_Button.gameObject.SetActive(true);
		}

		public override void Unlock()
		{
			if (m_Button == null) return;
			m_Button.gameObject.SetActive(false);
		}

		public override int UnlockForce()
		{
			if (m_Button == null) return 0;
			// Reports 1 if the button was showing and 0 if not, so RestoreLock puts back exactly
			// that state.
			int count = m_Button.gameObject.activeSelf ? 1 : 0;
			m_Button.gameObject.SetActive(false);
			return count;
		}

		public override void RestoreLock(int count)
		{
			if (m_Button == null) return;
			m_Button.gameObject.SetActive(count > 0);
		}
	};

	//----------------------------------------------------
	// UIManagerによる入力ブロック
	//----------------------------------------------------
	public class CInputBlock_UIManager : IInputBlock
	{
		private UIManager m_UIManager;

		public CInputBlock_UIManager(UIManager manager)
		{
			m_UIManager = manager;
		}

		public override void Lock()
		{
			if (m_UIManager == null) return;
			m_UIManager.LockInput();
		}

		public override void Unlock()
		{
			if (m_UIManager == null) return;
			m_UIManager.UnlockInput();
		}

		public override int UnlockForce()
		{
			if (m_UIManager == null) return 0;
			int count = 0;
			// Calls UnlockInput until blockInput reads false and counts the calls. If two locks
			// are outstanding and each call releases one, the result is 2, and RestoreLock(2)
			// locks twice again.
			while (m_UIManager.blockInput)
			{
				m_UIManager.UnlockInput();
				count++;
			}
			return count;
		}

		public override void RestoreLock(int count)
		{
			if (m_UIManager == null) return;
			for (int i = 0; i < count; i++)
			{
				m_UIManager.LockInput();
			}
		}
	};
}
