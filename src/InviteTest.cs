using UnityEngine;
using System.Net;
using System.Collections;

public class InviteTest : WebViewObject {
	/// <summary>
	/// UIManager.
	/// </summary>
	public UIManager m_uiManager;

	/// <summary>
	/// 制限時間.
	/// </summary>
	protected const float LIMIT_TIME = 30.0f;

	/// <summary>
	/// 経過時間.
	/// </summary>
	protected float m_timer = LIMIT_TIME;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	public override void Awake() {
		// The back action is registered here and removed in OnDestroy, so a destroyed page never
		// receives back taps.
		QuitManager.RegisterBackDelegate(TapBack);

		//Webページの表示URL
		m_url = ServerComWork.stBaseURL + "web/InvitePage.do";

		base.Awake();
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	public override void OnDestroy() {
		QuitManager.UnregisterBackDelegate(TapBack);
		
		base.OnDestroy();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Start() {
		CookieCollection webCookie = ServerWebAccessScript.GetCookieCollection();
		// Every server session cookie is copied into the web view before the load, so the invite
		// page opens with the same session.
		foreach(Cookie loopVar in webCookie)	
		{
			m_webView.AddCookieDictionary( loopVar.Value, loopVar.Name );
		}
		
		//下フッターの表示高さ
		m_bottomMargin = 64f;
		
		//ページ表示(Cookieをロードしている)
		m_webView.LoadURLWithCookie( m_url );
		
		m_webView.Show();
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public override void Update() {
		//親ｸﾗｽのupdate
		base.Update();
	}

	/// <summary>
	/// TapBack
	/// </summary>
	public void TapBack()
	{
		SceneManager.LoadLevel("City");
	}

	/// <summary>
	/// WaitFadeOut.
	/// </summary>
	/// <returns>The fade out.</returns>
	/// <param name="next_scene">Next_scene.</param>
	private IEnumerator WaitFadeOut( string next_scene )
	{
		// UI操作ロック.
		if( m_uiManager )
		{
			m_uiManager.LockInput();
		}
		
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds( 0.2f );

		SceneManager.LoadLevel( next_scene );
	}
}
