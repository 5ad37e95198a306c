/*
 * Abstracts a native web view behind WebView. CreateInstance builds a WebViewAndroid, calls
 * create, and counts it in a static counter that Destroy decrements and IsShowInstance tests.
 * WebViewAndroid drives the Java side by looking up the current Unity activity on every call and
 * invoking named methods on it. It caches the rectangle and the last URL or HTML string so Show
 * can resend HTML content. WebViewDummy implements every member with an empty body.
 */
using UnityEngine;

public abstract class WebView
{
	protected abstract bool create(string gameObjectName);
	public abstract void _Destroy();

	public abstract void SetMargins(float left, float top, float right, float bottom);
	public abstract void SetRect(float xx, float yy, float width, float height);

	public abstract void Show();
	public abstract void Hide();
	public abstract bool IsShow();

	public abstract void LoadURL(string url);
	public abstract void StopLoading();

	public abstract void AddCookieDictionary(string value, string key);
	public abstract void LoadURLWithCookie(string url);

	public abstract void AddTargetDictionary(string key, string value);

	public abstract void LoadHTMLString(string htmlstring, string baseURL);

	public abstract void RunJavaScript(string js);


	public abstract void FadeIn( float time );
	public abstract void FadeOut( float time );


	public abstract void CallUpdate();
	public abstract void CallOnGUI();

	protected WebView(){
	}

	/// <summary>
	/// Shared by all instances: it rises once per CreateInstance and falls once per Destroy, so it
	/// counts live views, not visible ones.
	/// </summary>
	protected static int m_instanceCounter = 0;

	public static WebView CreateInstance(string gameObjectName)
	{
		WebView ret = null;

		// Every call constructs a WebViewAndroid.
		ret	=	new WebViewAndroid();
		ret.create( gameObjectName );

		m_instanceCounter ++;

		return ret;
	}
	public void Destroy()
	{
		_Destroy();
		m_instanceCounter --;
	}

	public static bool IsShowInstance(){
		// True while at least one created view has not been destroyed, whatever its visibility.
		if( m_instanceCounter > 0 ){
			return true;
		}
		return false;
	}
}

public class WebViewAndroid : WebView
{
	private float m_mg_left;
	private float m_mg_right;
	private float m_mg_top;
	private float m_mg_bottom;
	private float m_x;
	private float m_y;
	private float m_width;
	private float m_height;
	private string m_url;
	private bool m_is_url;
	private string m_baseurl;
	private bool m_isshow;

	public WebViewAndroid() : base()
	{
	}

	protected override bool create(string gameObjectName)
	{
		// Resolves the current activity through UnityPlayer's static field; the Java methods
		// called by name here and below must exist on that activity.
		var unityPlayer	=	new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var objActivity	=	unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		// 表示状態とする
		m_isshow		=	true;

		// ウィンドウサイズの更新
		objActivity.Call( "setRealPosition" );

		return true;
	}

	public override void _Destroy()
	{
		var unityPlayer	=	new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var objActivity	=	unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		// Uses the same Java call as Hide; the instance counter is handled by WebView.Destroy.
		objActivity.Call("closeWebView");
	}

	public override void SetMargins(float left, float top, float right, float bottom)
	{
		// Margins are only stored; no Java call here uses them.
		m_mg_left = left;
		m_mg_right = right;
		m_mg_top = top;
		m_mg_bottom = bottom;
	}

	public override void SetRect(float xx, float yy, float width, float height)
	{
		m_x			=	xx;
		m_y			=	yy;
		m_width		=	width;
		m_height	=	height;

		var unityPlayer	=	new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var objActivity	=	unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		// Coordinates are truncated to whole pixels before the call, e.g. 660.7 becomes 660.
		int ix	=	(int)m_x;
		int iy	=	(int)m_y;
		int iw	=	(int)m_width;
		int ih	=	(int)m_height;
		objActivity.Call("setRect", ix, iy, iw, ih);
	}

	public override void Show()
	{
		var unityPlayer	=	new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var objActivity	=	unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		// 表示状態とする
		m_isshow		=	true;

		int ix	=	(int)m_x;
		int iy	=	(int)m_y;
		int iw	=	(int)m_width;
		int ih	=	(int)m_height;

		// url becomes an empty string when nothing has been loaded yet.
		string url	=	m_url;
		if( url == null ){
			url		=	string.Empty;
		}
		else{
			url		=	string.Copy(m_url);
		}

		// Only stored HTML content is sent again, with its base URL; after a URL load, or with
		// nothing loaded, Show makes no Java call.
		if( m_url != null && m_url.Length > 0 ){
			if( m_is_url ){
				if( objActivity != null){
				}
			}
			else{
				// ローカルファイル又はHTMLテキストを読み込み
				objActivity.Call("reloadWebViewDataBaseURL", url, m_baseurl );
			}
		}
		else{
		}
	}

	public override void Hide()
	{
		var unityPlayer	=	new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var objActivity	=	unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		// 非表示状態とする
		m_isshow	=	false;

		// Closes the native view, as _Destroy does; m_url and m_baseurl stay cached for a later
		// Show.
		objActivity.Call("closeWebView");
	}

	public override  bool IsShow()
	{
		return m_isshow;
	}

	public override void LoadURL(string url)
	{
		int ix, iy, iw, ih;
		var unityPlayer	=	new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var objActivity	=	unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		ix	=	(int)m_x;
		iy	=	(int)m_y;
		iw	=	(int)m_width;
		ih	=	(int)m_height;
		// URLパスで保持する
		m_url		=	url;
		objActivity.Call("reloadWebView", url );

		// 文字列として保持する
		m_url		=	string.Copy(url);
		// Marks the cached value as a URL so Show will not resend it as HTML.
		m_is_url	=	true;

	}

	public override void StopLoading()
	{
	}

	/// <summary>
	/// ヘッダにクッキー情報の追加
	/// </summary>
	/// <param name="value">Value.</param>
	/// <param name="key">Key.</param>
	public override void AddCookieDictionary(string value, string key)
	{
		var unityPlayer	=	new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var objActivity	=	unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		// パラメタはkeyが先
		objActivity.Call("setCookie", key, value );
	}

	public override void LoadURLWithCookie(string url)
	{
		int ix, iy, iw, ih;
		var unityPlayer	=	new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var objActivity	=	unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		ix	=	(int)m_x;
		iy	=	(int)m_y;
		iw	=	(int)m_width;
		ih	=	(int)m_height;
		objActivity.Call("reloadWebViewWithCookie", url );

		// 文字列として保持する
		m_url		=	string.Copy(url);
		m_is_url	=	true;
	}

	public override void AddTargetDictionary(string key, string value)
	{
	}

	public override void LoadHTMLString(string htmlstring, string baseURL)
	{
		var unityPlayer	=	new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var objActivity	=	unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );

		if( objActivity != null ){
			// A null base URL becomes "about:blank", and that value is also cached for Show.
			if( baseURL == null ){
				baseURL	=	"about:blank";
			}
			objActivity.Call("reloadWebViewDataBaseURL", htmlstring, baseURL );

			// 文字列として保持しなおす
			m_url		=	string.Copy(htmlstring);
			m_baseurl	=	string.Copy(baseURL);
			// The copies let Show reload the same HTML; when the activity is null nothing is
			// loaded or cached.
			m_is_url	=	false;
		}
		else{
		}
	}

	public override void RunJavaScript(string js)
	{
	}

	public override void FadeIn(float time){
		var unityPlayer	=	new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var objActivity	=	unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );
		// The duration goes unchanged to the Java FadeIn; FadeOut below does the same with
		// FadeOut.
		objActivity.Call("FadeIn", time );
	}

	public override void FadeOut(float time){
		var unityPlayer	=	new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var objActivity	=	unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );
		objActivity.Call("FadeOut", time );
	}

	public override void CallUpdate(){
	}
	public override void CallOnGUI(){
	}

}

/// <summary>
/// Implementation with empty bodies: create reports success and IsShow always returns false.
/// </summary>
public class WebViewDummy : WebView
{
	public WebViewDummy() : base()
	{
	}
	protected override bool create(string gameObjectName)
	{
		return true;
	}
	public override void _Destroy()
	{
	}
	public override void SetMargins(float left, float top, float right, float bottom)
	{
	}
	public override void SetRect(float xx, float yy, float width, float height)
	{
	}
	public override void Show()
	{
	}
	public override void Hide()
	{
	}
	public override bool IsShow()
	{
		return false;
	}
	public override void LoadURL(string url)
	{
	}
	public override void StopLoading()
	{
	}
	public override void AddCookieDictionary(string value, string key)
	{
	}
	public override void LoadURLWithCookie(string url)
	{
	}
	public override void AddTargetDictionary(string key, string value)
	{
	}
	public override void LoadHTMLString(string htmlstring, string baseURL)
	{
	}
	public override void RunJavaScript(string js)
	{
	}
	public override void FadeIn(float time)
	{
	}
	public override void FadeOut(float time)
	{
	}
	public override void CallUpdate()
	{
	}
	public override void CallOnGUI()
	{
	}
}
