/*
 * Shows a modal window for choosing one of three unit layouts, with a cursor marking the current
 * one. OpenWindow builds a generic window, binds each layout button by method name and registers
 * CloseWindow as the back handler. A button tap or CloseWindow then undoes that registration,
 * calls the ok or cancel callback and destroys the whole object.
 */
using UnityEngine;
using System;

public class UnitEditLayoutSelectorScript : MonoBehaviour
{
	public Material m_Material;

	/// <summary>
	/// The index order matches the unitLayout value given to OpenWindow. Each name also forms the
	/// method name TapButton plus name, so entries and the TapButton methods must be renamed
	/// together.
	/// </summary>
	private string[] layoutNameArray = { "CC", "CU", "UU" };
	private GameObject m_Cursor;
	private Action<int> m_OkAction;
	private Action m_CancelAction;
	
	// Method

	private void Awake ()
	{
		// Loaded once as a template and kept inactive; instantiateCursor clones its On or Off
		// child for each button.
		UnityEngine.Object cursorResource = ResourceManager.Load ("SIM/UnitEdit/Prefabs/UnitEditLayoutSelectorCursorPrefab");
		m_Cursor = UnityEngine.Object.Instantiate (cursorResource) as GameObject;
		m_Cursor.transform.parent = transform;
		m_Cursor.SetActive (false);
	}
	
	public void OpenWindow (Action<int> okAction, Action cancelAction, int unitLayout)
	{
		// Saves the current back handler before registering CloseWindow; both exit paths
		// unregister and then pop, in that order.
		QuitManager.PushBackDelegate ();
		QuitManager.RegisterBackDelegate (CloseWindow);
		
		m_OkAction = okAction;
		m_CancelAction = cancelAction;
		
		instantiateBaseWindow (transform);

		var attachTransform = gameObject.transform.FindChild ("Button Attach");
		for (int i = 0; i < layoutNameArray.Length; i++) {
			string layoutName = layoutNameArray [i];	// e.g. CC / CU / UU / ...
			
			var buttonParentTransform = attachTransform.FindChild (layoutName);
			GameObject textGameObject = setupButtonComponent (buttonParentTransform, layoutName);

			// For example, unitLayout 1 puts the On cursor on CU and Off cursors on CC and UU.
			bool onCursor = i == unitLayout;
			instantiateCursor (textGameObject.transform, onCursor);
			
			changeFontColor (textGameObject.transform, onCursor);
		}
	}

	public void CloseWindow ()
	{
		QuitManager.UnregisterBackDelegate (CloseWindow);
		
		QuitManager.PopBackDelegate ();

		if (m_CancelAction != null) {
			m_CancelAction.Invoke ();
		}
		
		destroyWindow ();
	}

	private void destroyWindow ()
	{
		GameObject.Destroy (gameObject);
	}
	
	private void instantiateBaseWindow (Transform parentTransform)
	{
		UnityEngine.Object windowResource = ResourceManager.Load ("Window/GenericWindow");
		GameObject windowGameObject = Instantiate (windowResource) as GameObject;
		windowGameObject.transform.parent = parentTransform;
		windowGameObject.transform.position = parentTransform.position;
		GenericWindow genericSetting = windowGameObject.GetComponent<GenericWindow> ();
		// A fixed 644 by 440 window with a background plate and no built-in buttons. Its close
		// button takes the same CloseWindow path as the back delegate.
		genericSetting.m_WindowSize = new Vector2 (644f, 440f);
		genericSetting.m_IsBgPlate = true;
		genericSetting.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_NONE;
		genericSetting.m_Text = string.Empty;

		var closeButton = windowGameObject.transform.FindChild ("CloseButton").GetComponent<UIButton> ();
		closeButton.scriptWithMethodToInvoke = this;
		closeButton.methodToInvoke = "CloseWindow";
	}
	
	/// <summary>
	/// Reuses any UIButton already on the placeholder or adds one, makes its color transparent and
	/// routes taps to TapButton plus the layout name.
	/// </summary>
	private GameObject setupButtonComponent (Transform parentTransform, string name)
	{
		var buttonGameObject = parentTransform.gameObject;
		
		UIButton buttonScript = buttonGameObject.GetComponent<UIButton> ();
		if (buttonScript == null) {
			buttonScript = buttonGameObject.AddComponent<UIButton> ();
		}
		buttonScript.width = 180f;
		buttonScript.height = 240f;
		buttonScript.autoResize = true;
		buttonScript.SetColor (Color.clear);
		buttonScript.scriptWithMethodToInvoke = this;
		buttonScript.methodToInvoke = "TapButton" + name;
		
		MeshRenderer meshRenderer = buttonGameObject.GetComponent<MeshRenderer> ();
		meshRenderer.material = m_Material;
		
		return buttonGameObject;
	}
	
	private void instantiateCursor (Transform parentTransform, bool onCursor)
	{
		string cursorName = onCursor ? "On" : "Off";
		GameObject cursorGameObject = Instantiate (m_Cursor.transform.FindChild (cursorName).gameObject) as GameObject;
		cursorGameObject.transform.parent = parentTransform;
		cursorGameObject.transform.position = parentTransform.position;
		cursorGameObject.transform.Translate (0f, 0f, -1f);
	}

	private void changeFontColor (Transform parentTransform, bool onCursor)
	{
		GameObject textGameObject = parentTransform.FindChild ("Text").gameObject;
		SpriteText spriteText = textGameObject.GetComponent<SpriteText> ();

		// Only unselected layouts are forced to white; the selected one keeps the color set on the
		// prefab.
		if (!onCursor) {
			spriteText.Color = Color.white;
		}
	}

	// Script

	private void TapButtonCC ()
	{
		tapButton (UnitEditCommonDefine.UnitLayout.CardsFile);
	}

	private void TapButtonCU ()
	{
		tapButton (UnitEditCommonDefine.UnitLayout.CardsFile_Units);
	}

	private void TapButtonUU ()
	{
		tapButton (UnitEditCommonDefine.UnitLayout.Units_Units);
	}

	/// <summary>
	/// Mirrors CloseWindow, but calls the ok callback with the layout enum cast to int instead of
	/// the cancel callback.
	/// </summary>
	private void tapButton (UnitEditCommonDefine.UnitLayout unitLayout)
	{
		QuitManager.UnregisterBackDelegate (CloseWindow);
		
		QuitManager.PopBackDelegate ();

		if (m_OkAction != null) {
			m_OkAction.Invoke ((int)unitLayout);
		}
		
		destroyWindow ();
	}
}
