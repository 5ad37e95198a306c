/*
 * Shows a single modal error window through a GenericWindow and turns button presses or the back
 * key into a result the caller can poll. SetDialog opens the window and sets the status to
 * DISPLAY; button callbacks and Update only raise request flags, and LateUpdate turns the first
 * request into OK, CANCEL or CLOSE. On the next LateUpdate that result ends the dialog: the window
 * closes, the status returns to NONE and, for a fatal error, the bootstrap scene is loaded.
 */
using UnityEngine;

public class ErrorDialog : MonoBehaviour
{
	public enum EndStatus
	{
		NONE = 0,
		DISPLAY,
		OK,
		CANCEL,
		CLOSE,
		MAX
	}

	public struct Context
	{
		public bool fatal;
		public string text;
		public GenericWindow.WINDOW_BUTTON_TYPE buttonType;
	}

	public GameObject m_windowObj = null;
	protected GenericWindow m_windowScr = null;
	protected bool m_isFatal = false;
	protected bool m_requestOK = false;
	protected bool m_requestCancel = false;
	protected bool m_requestClose = false;
	protected EndStatus m_lastStatus = EndStatus.NONE;
	protected bool m_dispTrigger = false;

	protected static ErrorDialog m_instance = null;

	public static bool SetDialog(Context ct)
	{
		// Needs an instance registered by Awake; a new call replaces any dialog already shown and
		// clears pending requests.
		m_instance.m_windowScr.SetText(ct.text);
		m_instance.setDialogCore(ct);
		return true;
	}

	public static bool SetDialogDrawOffset(Context ct, Vector2 pos)
	{
		m_instance.m_windowScr.SetText(pos, ct.text, FontRenderTexture.EAlign.ALIGN_CENTER_TOP);
		m_instance.setDialogCore(ct);
		m_instance.m_windowScr.ResetDefaultTextPosition();
		return true;
	}

	public static Vector2 GetDefaultTextPosition()
	{
		return m_instance.m_windowScr.GetDefaultTextPosition();
	}

	public static void CloseDialog()
	{
		m_instance.m_windowScr.Close();
	}

	public static void EndDialog()
	{
		CloseDialog();

		m_instance.m_lastStatus = EndStatus.NONE;

		if (m_instance.m_isFatal)
		{
			//致命的なエラーの場合は再起動処理
			processFatal();
		}
	}

	public static EndStatus GetLastStatus()
	{
		return m_instance.m_lastStatus;
	}

	public static bool IsOpen()
	{
		return m_instance.m_windowScr.IsOpen();
	}

	public static bool IsFatal()
	{
		return m_instance.m_isFatal;
	}

	public static Vector3 GetLocalPosition()
	{
		return m_instance.transform.localPosition;
	}

	public static void SetLocalPosition(Vector3 _input_pos)
	{
		m_instance.transform.localPosition = _input_pos;
	}

	protected void setDialogCore(Context ct)
	{
		// m_dispTrigger makes Update ignore the back key until the first LateUpdate after opening.
		m_isFatal = ct.fatal;
		m_windowScr.m_ButtonType = ct.buttonType;
		m_requestOK = false;
		m_requestCancel = false;
		m_requestClose = false;
		m_lastStatus = EndStatus.DISPLAY;
		m_windowScr.SetButton();
		m_windowScr.Open();
		m_dispTrigger = true;
	}

	protected static void processFatal()
	{
		SceneTransitionScript.LoadLevel("bootstrap");
	}

	public void OKButton_cb()
	{
		// Presses outside DISPLAY are ignored, so a result cannot change once it is set.
		if (m_lastStatus == EndStatus.DISPLAY)
		{
			m_requestOK = true;
		}
	}

	public void CancelButton_cb()
	{
		if (m_lastStatus == EndStatus.DISPLAY)
		{
			m_requestCancel = true;
		}
	}

	public void CloseButton_cb()
	{
		if (m_lastStatus == EndStatus.DISPLAY)
		{
			m_requestClose = true;
		}
	}

	void Awake()
	{
		m_instance = this;

		m_windowScr = m_windowObj.GetComponent<GenericWindow>();
	}

	private void Start()
	{
		m_windowScr.Close();
	}

	private void Update()
	{
		switch (m_lastStatus)
		{
		case EndStatus.NONE:
			break;
		case EndStatus.DISPLAY:
			//戻るキー
			if (!m_dispTrigger && QuitManager.IsBackKeyDown())
			{
				// Back maps to cancel on dialogs with a cancel button and to OK on OK-only
				// dialogs; other button types ignore it.
				switch (m_windowScr.m_ButtonType)
				{
				case GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL:
				case GenericWindow.WINDOW_BUTTON_TYPE.WBT_CANCEL:
					m_requestCancel = true;
					break;
				case GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK:
					m_requestOK = true;
					break;
				}
			}
			break;
		}
	}

	private void LateUpdate()
	{
		switch (m_lastStatus)
		{
		case EndStatus.NONE:
			break;
		case EndStatus.DISPLAY:
			//変更
			if (m_requestOK)
			{
				// When several requests arrive in one frame, OK wins over cancel and cancel over
				// close.
				m_lastStatus = EndStatus.OK;
			}
			else
			if (m_requestCancel)
			{
				m_lastStatus = EndStatus.CANCEL;
			}
			else
			if (m_requestClose)
			{
				m_lastStatus = EndStatus.CLOSE;
			}

			if (m_requestOK || m_requestCancel || m_requestClose)
			{
				m_requestOK = false;
				m_requestCancel = false;
				m_requestClose = false;
			}
			m_dispTrigger = false;
			break;
		// A result is readable through GetLastStatus from the frame after it is set until that
		// frame's LateUpdate, where EndDialog resets it to NONE.
		case EndStatus.OK:
		case EndStatus.CANCEL:
		case EndStatus.CLOSE:
			EndDialog();
			break;
		}
	}

	void OnDestroy()
	{
		m_instance = null;
	}
}
