/*
 * Builds a generic dialog from a prefab, copies the inspector settings onto its GenericWindow and
 * records which button closed it. Awake wires the OK, cancel and close buttons to TapOK, TapCancel
 * and TapClose by method name and registers a back-key handler that acts like the close button.
 * SetResult keeps only the first result and undoes that back-key registration, so callers poll
 * Status until it leaves NONE.
 */
using UnityEngine;

public class PoleGenericWindowScript : MonoBehaviour {
	public enum STATUS {
		NONE = 0,
		OK,
		CANCEL,
		CLOSE,
		// 呼び出し側の別名(ウインドウが開いている間).
		STATUS_NONE = NONE,
		/// <summary>
		/// Every alias below has the value of NONE, so comparing Status with any of them just tests
		/// that no result has been set yet.
		/// </summary>
		RUNNING = NONE,
		BUSY = NONE,
		INPROGRESS = NONE,
		NOT_CLOSED = NONE,
		SELECTING = NONE,
		WAITING = NONE,
	}

	public PoleGenericWindowScript.STATUS Status {
		get { return  m_Status; }
	}

	public GameObject			prefabGenericWindow;

	public Vector2				m_WindowSize = new Vector2( 320f, 240f );
	public bool					m_IsBgPlate = true;
	public GenericWindow.WINDOW_BUTTON_TYPE		m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
	public string				m_InitialText;
	public FontRenderTexture.EAlign		m_Align = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;
	public bool					m_IsCloseButton = true;

	protected STATUS			m_Status;

	// Use this for initialization
	public virtual void Awake () {
		m_Status = STATUS.NONE;

		GameObject obj = Instantiate( prefabGenericWindow ) as GameObject;
		if( null == obj ) {
			return;
		}

		// set parent.
		obj.transform.parent = this.transform;
		obj.transform.localPosition = Vector3.zero;

		GenericWindow gw = obj.GetComponent<GenericWindow>();
		if( gw )
		{
			gw.m_WindowSize = m_WindowSize;
			gw.m_IsBgPlate = m_IsBgPlate;
			gw.m_ButtonType = m_ButtonType;
			// Wrapping at the text area width keeps long m_InitialText inside the area that
			// Centering positions.
			gw.m_SystemFontSprite.m_WrappingWidth = gw.m_SystemFontSprite.m_TextAreaSize.x;
			gw.m_SystemFontSprite.m_Align = m_Align;
			gw.m_Text = m_InitialText;
			gw.m_IsCloseButton = m_IsCloseButton;

			// The button names passed below must match TapOK, TapCancel and TapClose, because
			// UIButton calls the method by its string name.
			Centering( gw );

			// set invoke file, method.
			SetInvokeMethod( gw.m_OkButton, "TapOK" );
			SetInvokeMethod( gw.m_CancelButton, "TapCancel" );
			SetInvokeMethod( gw.m_CloseButtonObject, "TapClose" );
		}

		// This runs even when the prefab has no GenericWindow, so the back key can still end the
		// dialog with CLOSE; SetResult pops this entry again.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate( TapClose );
	}

	private void SetInvokeMethod( GameObject obj, string method )
	{
		if( null == obj ) {
			return;
		}

		UIButton b = obj.GetComponent<UIButton>();
		if( null == b ) {
			return;
		}
		b.scriptWithMethodToInvoke = this;
		b.methodToInvoke = method;
	}

	private void Centering( GenericWindow window )
	{
		// Offsets the text by half the spare room on each axis, with y negative; a 320x240 window
		// and a 300x200 text area give x = (320 - 300) / 2 = 10 and y = (-240 + 200) / 2 = -20.
		window.m_SystemFontSpriteOffset.x = ( window.m_WindowSize.x  - window.m_SystemFontSprite.m_TextAreaSize.x ) / 2f;
		window.m_SystemFontSpriteOffset.y = ( -window.m_WindowSize.y + window.m_SystemFontSprite.m_TextAreaSize.y ) / 2f;
	}

	protected void SetResult( STATUS setStatus )
	{
		// Only the first result counts, and later taps or back presses return here, so this method
		// unregisters and pops the back delegate only once.
		if( STATUS.NONE != m_Status ) {
			return;
		}
		m_Status = setStatus;

		QuitManager.UnregisterBackDelegate( TapClose );
		QuitManager.PopBackDelegate();
	}

	protected void TapOK()
	{
		SetResult( STATUS.OK );
	}

	protected void TapCancel()
	{
		SetResult( STATUS.CANCEL );
	}

	protected void TapClose()
	{
		SetResult( STATUS.CLOSE );
	}
}
