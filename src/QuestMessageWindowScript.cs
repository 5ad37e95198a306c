/*
 * Shows a one-button message window as a child of this object. When OK is tapped, it runs the
 * caller's callback and then destroys this object together with the window. OpenWindow stores the
 * callback before building the window so that TapOK can find it.
 */
using UnityEngine;

/// <summary>
/// クエストカタログのメッセージ用ウィンドウ
/// </summary>
public class QuestMessageWindowScript : MonoBehaviour {
#region Public
	public void OpenWindow(string message, System.Action okAction) {
		m_OkAction = okAction;
		instantiateWindow(message);
	}
#endregion

#region Private
	/// <summary>
	/// ウィンドウクリック処理
	/// </summary>
	void TapOK() {
		if (m_OkAction != null) {
			m_OkAction();
		}
		// The callback runs before destruction, and destroying this GameObject also removes the
		// child window.
		CloseWindow();
	}

	/// <summary>
	/// ウィンドウを閉じる
	/// </summary>
	private void CloseWindow() {
		Destroy(gameObject);
	}

	/// <summary>
	/// メッセージウィンドウ生成するロード
	/// </summary>
	private void instantiateWindow(string message) {
		Object loadAsset = ResourceManager.Load("Window/GenericWindow");
		GameObject goInstantiate = GameObject.Instantiate(loadAsset) as GameObject;

		goInstantiate.transform.parent = transform;
		goInstantiate.transform.position = transform.position;

		GenericWindow genericWindow = goInstantiate.GetComponent<GenericWindow>();
		genericWindow.m_WindowSize = new Vector2(644, 385);
		genericWindow.m_IsBgPlate = true;
		genericWindow.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
		genericWindow.m_IsCloseButton = false;
		// Only lowercase <br> markers are turned into line breaks.
		genericWindow.m_Text = message.Replace("<br>", "\n");

		UIButton button = goInstantiate.transform.FindChild("OkButton").GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = this;
		// The button reaches TapOK by method name, so renaming that method would stop the OK
		// button from calling it.
		button.methodToInvoke = "TapOK";

		SimpleSpriteSystemFont ssFont = goInstantiate.transform.FindChild("SimpleSpriteSystemFont").GetComponent<SimpleSpriteSystemFont>();
		ssFont.m_TextAreaSize = new Vector2(512, 256);
	}
#endregion

#region Variable
	private System.Action m_OkAction;
#endregion
}
