/*
 * Wraps a WebView in a component. Awake creates it, sizes it from four margins in 960x640
 * reference units, hides it and registers two JavaScript names, and Start loads and shows m_url
 * when m_autoStart is set. The public members forward straight to the view, so they must not be
 * called before Awake. Messages from the page go to ReceiveMessage and its delegate, or to the
 * back and blank handlers, which switch scenes through AppGlobal and SceneManager.
 */
using UnityEngine;
using System;

public class WebViewObject : MonoBehaviour
{
	public delegate void WebViewLoadDelegate(string message);

	protected WebView m_webView;
	protected WebViewLoadDelegate m_loadDlgt;

	public float		m_leftMargin;
	public float		m_rightMargin;
	public float		m_topMargin;
	public float		m_bottomMargin;

	public string		m_url		=	string.Empty;
	public bool			m_autoStart	=	true;

	public void SetLoadDelegate(WebViewLoadDelegate dlgt)
	{
		m_loadDlgt = dlgt;
	}

	public void Show()
	{
		m_webView.Show();
	}
	public void Hide()
	{
		m_webView.Hide();
	}
	public bool IsShow()
	{
		return m_webView.IsShow();
	}
	public void LoadURL(string url)
	{
		m_webView.LoadURL(url);
	}
	public void StopLoading()
	{
		m_webView.StopLoading();
	}
	public void RunJavaScript(string js)
	{
		m_webView.RunJavaScript(js);
	}

	public void Load(){
		// URLが指定されていない場合に AppGlobal より取得する
		if( m_url == string.Empty ){
			string url	=	AppGlobal.webBrowserUrl;
			if( url != string.Empty ){
				m_url	=	url;
			}
			else{
				Debug.LogWarning("web view url=none");
			}
		}

		// URLが指定されていれば、本ブラウザを起動する
		if( m_url != string.Empty ){
			m_webView.LoadURL(m_url);
			m_webView.Show();
		}
	}

	protected virtual void ReceiveMessage(string message){
		if( m_loadDlgt != null ){
			m_loadDlgt( message );
		}

	}

	//WebView での LoadURL が呼び出された時に送られる。リンクが選択された時、ページが読み込まれる前に呼び出される。
    protected virtual void LoadRequestMessage(string message){
        message = WWW.UnEscapeURL(message);
    }
	//WebView での ページの読み込みが始まった時に呼び出される
    protected virtual void StartLoadMessage(string message){
        message = WWW.UnEscapeURL(message);
    }
	//WebView での ページの読み込みが行われたタイミングで呼び出される。
    protected virtual void FinishLoadMessage(string message){
        message = WWW.UnEscapeURL(message);
    }

    protected virtual void LoadErrorMessage(string message)
    {
        message = WWW.UnEscapeURL(message);
    }
	
	///
	///	デリゲート機能での呼び出し処理
	///
	protected void ReceiveMessage_back(string message){
		Debug.Log("ReceiveMessage_back(" + message + ")");
		// An empty back scene leaves the current scene in place.
		if( AppGlobal.webBrowserBackScene != string.Empty ){
			SceneManager.LoadLevel( AppGlobal.webBrowserBackScene );
		}
	}

    /// <summary>
    /// 受け側の処理要請リスト
    /// ReceiveMessage_xxxx というイベント名として取得する
    /// 受け取るデリゲート関数名
    /// addjavascriptinterface(Unityの関数名)
    /// JS側の呼び出し名 window.<Unityの名称>.<呼び出し時の関数名>();
    /// ex. window._back.back();
    /// </summary>
    /// <param name="message"></param>
	protected void ReceiveMessage_blank(string message){
		Debug.Log("ReceiveMessage_blank(" + message + ")");
		if( m_DlgtBlank != null ){
			m_DlgtBlank();
		}
		// Stores the page's message as the next URL; a WebViewObject in the loaded scene with an
		// empty m_url picks it up in Load.
		AppGlobal.webBrowserUrl	=	message;
		SceneManager.LoadLevel("WebBrowser");
	}

	/// <summary>
	/// デリゲート機能でのBlank表示時の呼び出しに利用する
	/// </summary>
	[HideInInspector]
	public Action	m_DlgtBlank	=	null;

	public virtual void Awake()
	{
		m_webView = WebView.CreateInstance( name );

		// SetRect is virtual, so subclasses such as WebViewObject2 place the view their own way
		// here.
		SetRect();

		m_webView.Hide();

		// JavaScript からの呼び出しを有効にする
		// addjavascriptinterface(Unityの関数名)
		// JS側の呼び出し名 window.<Unityの名称>.<呼び出し時の関数名>();
		// ex. window._back.back();
		m_webView.AddTargetDictionary("_back",	"ReceiveMessage_back");
		m_webView.AddTargetDictionary("_blank",	"ReceiveMessage_blank");
    }

	public virtual void SetRect(){
		// ウィンドウサイズ
		float x	=	(float)	(m_leftMargin			/	960f * Screen.width );
		float y	=	(float)	(m_topMargin			/	640f * Screen.height);
		float w	=	(float)	((960f - m_rightMargin)		/	960f * Screen.width );
		float h	=	(float)	((640f - m_bottomMargin)	/	640f * Screen.height);
		// Turns the right and bottom edges into sizes. Example: margins 60,40,60,40 on 1920x1080
		// give x 120, y 67.5, w 1800-120 = 1680, h 1012.5-67.5 = 945.
		h	=	h -	y;
		w	=	w - x;

		Debug.Log("x=" + x + ",y=" + y + ",size=(" + w + "," + h + ")");
		m_webView.SetRect(x, y, w, h );
	}


    public virtual void Start()
    {
		if (m_autoStart) {
			Load();
		}
    }

    public virtual void Update()
    {
		m_webView.CallUpdate();
    }

    public virtual void OnGUI()
    {
		m_webView.CallOnGUI();
    }

	public virtual void OnDestroy()
	{
		// Closes the native view and lowers the live-instance count.
		m_webView.Destroy();
	}
}
