/*
 * Opens one generic message window as a child of this object and records how it ended. Open closes
 * any earlier window, pushes a back-key delegate layer and registers CallCancelMethod, so the back
 * key acts like the cancel button. Close unregisters the delegate, pops the layer and destroys the
 * window, so each Open pairs with one Close. Callers wire the buttons with the
 * Set...MethodToInvoke methods after Open, then poll EndType, which Open resets to NONE.
 */
using UnityEngine;


/// <summary>
/// シミュレーション画面用 ウィンドウ管理
/// </summary>
public class SimWindow : MonoBehaviour
{
	private const float	WINDOW_SIZE_W = 644.0f;
	private const float	WINDOW_SIZE_H = 385.0f;

	private GenericWindow	m_Window = null;
	/// <summary>ウィンドウ本体</summary>
	public GenericWindow WindowObject { get { return m_Window; } }

	// ウィンドウの終了状態
	public enum END_TYPE
	{
		NONE,	// ウィンドウは閉じていない状態
		OK,		// OKが押された
		CANCEL,	// CANCELが押られた
	}

	/// <summary>
	/// Stays NONE unless PushOkButton or PushCancelButton runs. Custom handlers passed to the
	/// Set...MethodToInvoke methods leave it unchanged.
	/// </summary>
	private END_TYPE		m_EndType = END_TYPE.NONE;
	public END_TYPE			EndType { get { return m_EndType; } }
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Open
	/// </summary>
	public void Open(string str, GenericWindow.WINDOW_BUTTON_TYPE type = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK, bool close_button = false)
	{
		m_EndType = END_TYPE.NONE;
		if (m_Window != null)
		{
			Close();
		}
		// 「戻る」操作におけるウィンドウ閉じるのためにデリゲートを積んでおく
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(CallCancelMethod);
		GameObject window_go = Instantiate(ResourceManager.Load("Window/GenericWindowUserOpen")) as GameObject;
		m_Window = window_go.GetComponent(typeof(GenericWindow)) as GenericWindow;
		m_Window.m_Text = str;
		m_Window.m_ButtonType = type;
		m_Window.m_IsCloseButton = close_button;
		m_Window.m_IsBgPlate = true;
		// The window size is fixed at 644 × 385, whatever the text length.
		m_Window.m_WindowSize[0] = WINDOW_SIZE_W;
		m_Window.m_WindowSize[1] = WINDOW_SIZE_H;
		m_Window.m_SystemFontSpriteOffset.x = 64.0f;
		m_Window.m_SystemFontSpriteOffset.y = -40.0f;
		m_Window.m_SystemFontSprite.m_TextAreaSize.y = 256.0f;
		m_Window.gameObject.transform.parent = transform;
		m_Window.Open();
	}
	/// <summary>
	/// ウィンドウは開いているか
	/// </summary>
	public bool IsOpen()
	{
		if (m_Window)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Close 
	/// </summary>
	public void Close()
	{
		if (m_Window)
		{
			QuitManager.UnregisterBackDelegate(CallCancelMethod);
			QuitManager.PopBackDelegate();
			Destroy(m_Window.gameObject);
			m_Window = null;
		}
	}

	/// <summary>
	/// OKボタンに設定された関数を呼出
	/// </summary>
	/// <param name="mb">他のスクリプトから呼ぶ場合の、スクリプトへの参照（通常はnull）</param>
	/// <param name="proc">呼び出す関数の名前</param>
	public void SetOkButtonMethodToInvoke(MonoBehaviour mb = null, string proc = "")
	{
		// Must follow Open, because m_Window is dereferenced. With no mb, the OK press goes to
		// PushOkButton and EndType becomes OK.
		UIButton window_ok_button = m_Window.m_OkButton.GetComponent(typeof(UIButton)) as UIButton;
		if (mb)
		{
			window_ok_button.scriptWithMethodToInvoke = mb;
			window_ok_button.methodToInvoke = proc;
		}
		else
		{
			// このスクリプトのメソッドを登録する
			window_ok_button.scriptWithMethodToInvoke = this;
			window_ok_button.methodToInvoke = "PushOkButton";
		}
	}
	/// <summary>
	/// CANCELボタンに設定された関数を呼出
	/// </summary>
	/// <param name="mb">他のスクリプトから呼ぶ場合の、スクリプトへの参照（通常はnull）</param>
	/// <param name="proc">呼び出す関数の名前</param>
	public void SetCancelButtonMethodToInvoke(MonoBehaviour mb = null, string proc = "")
	{
		UIButton window_cancel_button = m_Window.m_CancelButton.GetComponent(typeof(UIButton)) as UIButton;
		if (mb)
		{
			window_cancel_button.scriptWithMethodToInvoke = mb;
			window_cancel_button.methodToInvoke = proc;
		}
		else
		{
			// このスクリプトのメソッドを登録する
			window_cancel_button.scriptWithMethodToInvoke = this;
			window_cancel_button.methodToInvoke = "PushCancelButton";
		}
	}

	private void PushOkButton()
	{
		m_EndType = END_TYPE.OK;
	}
	public void PushCancelButton()
	{
		m_EndType = END_TYPE.CANCEL;
	}

	public void CallCancelMethod()
	{
		// Sends the cancel button's current method name, so the back key follows whatever handler
		// was set. It needs an open window.
		UIButton button = m_Window.m_CancelButton.GetComponent(typeof(UIButton)) as UIButton;
		button.scriptWithMethodToInvoke.SendMessage(button.methodToInvoke);
	}
}
