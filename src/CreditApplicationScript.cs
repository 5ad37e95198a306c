/*
 * Shows the staff roll in a web view. Awake records this scene as the browser's return scene and
 * points the view at the staffroll page under the server's base URL. Back fades to Option.
 */
using UnityEngine;
using System.Collections;

public class CreditApplicationScript : MonoBehaviour
{
	public UIManager	m_uiManager = null;
	public WebViewObject m_webView = null;

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		// 戻る画面を保存
		AppGlobal.webBrowserBackScene = Application.loadedLevelName;
		
		m_webView.m_url = ServerComWork.stOpURL + "staffroll";
	}

	/// <summary>
	/// 開始時に呼ばれる
	/// </summary>
	private void Start()
	{
		// Sets the screen to black without starting a fade-in here.
		FadeManager.SetBlack();
	}
	
	/// <summary>
	/// 戻る
	/// </summary>
	public void TapBack()
	{
		StartCoroutine(WaitFadeOut("Option"));
	}

	private IEnumerator WaitFadeOut(string next_scene)
	{
		if (m_uiManager) {
			m_uiManager.LockInput();
		}

		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);

		SceneManager.LoadLevel(next_scene);
	}
}
