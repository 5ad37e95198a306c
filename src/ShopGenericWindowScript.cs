/*
 * Wraps a GenericWindow prefab as a modal message box whose result comes after a short delay.
 * Awake spawns the prefab as a child, copies the inspector settings into it and wires its buttons
 * by method name to TapOK, TapCancel and TapClose. It also makes the back key call TapClose. The
 * first tap records a status; Update then waits 0.25 s, removes the back-key handler, calls the
 * matching callback and destroys this object.
 */
using System;
using UnityEngine;

public class ShopGenericWindowScript : MonoBehaviour
{
	public GameObject prefabGenericWindow;

	public Vector2 m_WindowSize = new Vector2(320f, 240f);

	public bool m_IsBgPlate = true;

	public GenericWindow.WINDOW_BUTTON_TYPE m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;

	public FontRenderTexture.EAlign m_Align = FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE;

	public bool m_IsCloseButton = true;

	public ShopGenericWindowScript.Callback DlgtOnOK;

	public ShopGenericWindowScript.Callback DlgtOnCancel;

	public ShopGenericWindowScript.Callback DlgtOnClose;

	public ShopGenericWindowScript.Callback DlgtPreClose;

	public string m_InitialText;

	/// <summary>
	/// Stays NONE until the first tap; once it is set, later taps are ignored.
	/// </summary>
	protected ShopGenericWindowScript.STATUS m_Status;

	protected float m_Timer;

	protected GameObject m_Window;

	public ShopGenericWindowScript.STATUS Status
	{
		get
		{
			return this.m_Status;
		}
	}

	private void SetInvokeMethod(GameObject obj, string method)
	{
		if (obj == null)
		{
			return;
		}
		UIButton component = obj.GetComponent<UIButton>();
		if (component == null)
		{
			return;
		}
		component.scriptWithMethodToInvoke = this;
		component.methodToInvoke = method;
	}

	/// <summary>
	/// Offsets the text so its area sits centered in the window: a 320×240 window with a 280×200
	/// text area gives an offset of (20, -20).
	/// </summary>
	private void Centering(GenericWindow window)
	{
		window.m_SystemFontSpriteOffset.x = (window.m_WindowSize.x - window.m_SystemFontSprite.m_TextAreaSize.x) / 2f;
		window.m_SystemFontSpriteOffset.y = (-window.m_WindowSize.y + window.m_SystemFontSprite.m_TextAreaSize.y) / 2f;
	}

	private void Awake()
	{
		this.m_Status = ShopGenericWindowScript.STATUS.NONE;
		this.m_Window = (UnityEngine.Object.Instantiate(this.prefabGenericWindow) as GameObject);
		if (this.m_Window == null)
		{
			return;
		}
		this.m_Window.transform.parent = base.transform;
		this.m_Window.transform.localPosition = Vector3.zero;
		GenericWindow component = this.m_Window.GetComponent<GenericWindow>();
		if (component)
		{
			component.m_WindowSize = this.m_WindowSize;
			component.m_IsBgPlate = this.m_IsBgPlate;
			component.m_ButtonType = this.m_ButtonType;
			component.m_SystemFontSprite.m_WrappingWidth = component.m_SystemFontSprite.m_TextAreaSize.x;
			component.m_SystemFontSprite.m_Align = this.m_Align;
			component.m_Text = this.m_InitialText;
			component.m_IsCloseButton = this.m_IsCloseButton;
			this.Centering(component);
			// The buttons call the handlers through these name strings, so the handler names must
			// match them.
			this.SetInvokeMethod(component.m_OkButton, "TapOK");
			this.SetInvokeMethod(component.m_CancelButton, "TapCancel");
			this.SetInvokeMethod(component.m_CloseButtonObject, "TapClose");
		}
		// Saves the current back handler and puts TapClose in its place; Update undoes both before
		// the object is destroyed.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(new System.Action(this.TapClose));
	}

	private void TapOK()
	{
		if (this.m_Status != ShopGenericWindowScript.STATUS.NONE)
		{
			return;
		}
		this.m_Status = ShopGenericWindowScript.STATUS.OK;
		this.m_Timer = 0f;
	}

	private void TapCancel()
	{
		if (this.m_Status != ShopGenericWindowScript.STATUS.NONE)
		{
			return;
		}
		this.m_Status = ShopGenericWindowScript.STATUS.CANCEL;
		this.m_Timer = 0f;
	}

	private void TapClose()
	{
		if (this.m_Status != ShopGenericWindowScript.STATUS.NONE)
		{
			return;
		}
		this.m_Status = ShopGenericWindowScript.STATUS.CLOSE;
		this.m_Timer = 0f;
		// Unlike the other callbacks, this one fires at once on close, before the 0.25 s delay.
		if (this.DlgtPreClose != null)
		{
			this.DlgtPreClose();
		}
	}

	private void Update()
	{
		if (this.m_Status == ShopGenericWindowScript.STATUS.NONE)
		{
			return;
		}
		// Results are held back until 0.25 s after the tap; at 60 fps that is about 15 frames.
		this.m_Timer += Time.deltaTime;
		if (this.m_Timer < 0.25f)
		{
			return;
		}
		QuitManager.UnregisterBackDelegate(new System.Action(this.TapClose));
		QuitManager.PopBackDelegate();
		switch (this.m_Status)
		{
		case ShopGenericWindowScript.STATUS.OK:
			if (this.DlgtOnOK != null)
			{
				this.DlgtOnOK();
			}
			break;
		case ShopGenericWindowScript.STATUS.CANCEL:
			if (this.DlgtOnCancel != null)
			{
				this.DlgtOnCancel();
			}
			break;
		case ShopGenericWindowScript.STATUS.CLOSE:
			if (this.DlgtOnClose != null)
			{
				this.DlgtOnClose();
			}
			break;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public enum STATUS
	{
		NONE,
		OK,
		CANCEL,
		CLOSE
	}

	public delegate void Callback();
}
