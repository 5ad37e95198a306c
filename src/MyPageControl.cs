/*
 * Runs the my-page scene. Start sets START; Update sends a read request, and Delegate_MY_PAGE_READ
 * shows the Login or Regist button according to is_regist, fades in, and waits for input. Both
 * buttons send the same regist request. On success its callback fades out, hides the web view,
 * opens login_url, and sets SAFARI_WAIT, which returns to START after 1 s so the page data is read
 * again. The back key and the Shop button leave through goNext, and an error response loads the
 * title once the dialog is closed with OK.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// マイページコントロール
/// </summary>
public class MyPageControl : MonoBehaviour
{
	public WebViewObject m_webView;
	public GameObject	m_ButtonRegist;
	public GameObject	m_ButtonLogin;
	public GameObject	m_ButtonShop;
	public MY_PAGE_STATE	m_state;

	protected StSeqResponse_MY_PAGE_READ	m_StSeqResp_MY_PAGE_READ;
	protected StSeqResponse_MY_PAGE_REGIST	m_StSeqResp_MY_PAGE_REGIST;
	/// <summary>
	/// Once this is set, TapMenu returns immediately.
	/// </summary>
	protected GameObject m_OuterUI;
	protected float m_safariWaitTime = 0.0f;

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// Records the current scene name as the scene to return to from the web browser.
		AppGlobal.webBrowserBackScene = Application.loadedLevelName;
		// The back handler stays registered for the object's lifetime and is removed in OnDestroy.
		QuitManager.RegisterBackDelegate(OnBack);
	}

	private void OnDestroy()
	{
		QuitManager.UnregisterBackDelegate(OnBack);
	}

	private void OnBack()
	{
		StartCoroutine(goNext("City"));
	}

	/// <summary>
	/// 開始
	/// </summary>
	void Start()
	{
		BGMManager.Play(BGMManager.RequestID.BGM_000);
		m_state = MY_PAGE_STATE.START;
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		switch(m_state)
		{
		case MY_PAGE_STATE.START:
			// 表示セットアップ
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();
			ServerWebRequest req = StartSequenceReq.callDelegate_MY_PAGE_READ(true, new ServerWebRequest.ResponseDelegate(this.Delegate_MY_PAGE_READ), new ServerWebRequest.ErrorDelegate(StartSequenceReq.errDelegate));
			ServerWebAccessMain.Request(req);
			m_state = MY_PAGE_STATE.REQ_WAIT;
			break;
		case MY_PAGE_STATE.REQ_WAIT:
			break;
		case MY_PAGE_STATE.INPUT_WAIT:
			break;
		case MY_PAGE_STATE.REGIST_WAIT:
			break;
		case MY_PAGE_STATE.GO_TO_SCENE:
			// Moving to END in the same frame makes sure the coroutine starts only once.
			StartCoroutine(goNext("title"));
			m_state = MY_PAGE_STATE.END;
			break;
		case MY_PAGE_STATE.MY_PAGE:
			break;
		case MY_PAGE_STATE.SAFARI_WAIT:
			// Decrements and tests in one expression; when the time runs out, START sends the read
			// request again.
			if( (m_safariWaitTime-=Time.deltaTime) < 0.0f){
				m_state = MY_PAGE_STATE.START;
			}
			break;
		case MY_PAGE_STATE.END:
			break;
		case MY_PAGE_STATE.ERROR:
			if(ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK){
				m_state = MY_PAGE_STATE.END;
				SceneManager.LoadLevel("title");
			}
			break;
		}
	}

	private void RegistButton_cb()
	{
		if(m_state == MY_PAGE_STATE.INPUT_WAIT){
		// 表示セットアップ
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();
			ServerWebRequest req = StartSequenceReq.callDelegate_MY_PAGE_REGIST(true, new ServerWebRequest.ResponseDelegate(this.Delegate_MY_PAGE_REGIST), new ServerWebRequest.ErrorDelegate(StartSequenceReq.errDelegate));
			ServerWebAccessMain.Request(req);
			m_state = MY_PAGE_STATE.REGIST_WAIT;
		}
	}

	private void LoginButton_cb()
	{
		if(m_state == MY_PAGE_STATE.INPUT_WAIT){
			// 表示セットアップ
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();
			ServerWebRequest req = StartSequenceReq.callDelegate_MY_PAGE_REGIST(true, new ServerWebRequest.ResponseDelegate(this.Delegate_MY_PAGE_REGIST), new ServerWebRequest.ErrorDelegate(StartSequenceReq.errDelegate));
			ServerWebAccessMain.Request(req);
			m_state = MY_PAGE_STATE.REGIST_WAIT;
		}
	}

	private void ShopButton_cb()
	{
		StartCoroutine(goNext("Shop"));
	}

	/// <summary>
	/// Hides the web view during the fade and waits the same 0.2 s as the fade before loading the
	/// scene.
	/// </summary>
	private IEnumerator goNext(string nextScene)
	{
		FadeManager.BlackOut(0.2f);
		if(m_webView != null)
		{
			m_webView.Hide();
		}
		yield return new WaitForSeconds(0.2f);
		SceneManager.LoadLevel(nextScene);
	}

	private IEnumerator goFadeWebView()
	{
		FadeManager.BlackOut(0.2f);
		if(m_webView != null)
		{
			m_webView.Hide();
		}
		yield return new WaitForSeconds(0.2f);
		// Only reached from Delegate_MY_PAGE_REGIST after a successful reply, so
		// m_StSeqResp_MY_PAGE_REGIST is set by then.
		string url = m_StSeqResp_MY_PAGE_REGIST.m_data.login_url;
		BundleInfo.OpenURL(url);
		// Called right after opening the URL, which starts the 1-second SAFARI_WAIT countdown.
		ReturnWebView();
	}

	private CIResponse Delegate_MY_PAGE_READ(ServerWebRequest req){
		m_StSeqResp_MY_PAGE_READ = new StSeqResponse_MY_PAGE_READ();
		StartSequenceReq.Parse_MY_PAGE_READ(req.stReturn, m_StSeqResp_MY_PAGE_READ);
		if(m_StSeqResp_MY_PAGE_READ.res_code != 0){
			m_state = MY_PAGE_STATE.ERROR;
		}
		else{
			if(m_StSeqResp_MY_PAGE_READ.m_data.is_regist == 1){
				m_ButtonLogin.SetActive(true);
				m_ButtonRegist.SetActive(false);
			}else{
				m_ButtonRegist.SetActive(true);
				m_ButtonLogin.SetActive(false);
			}

			FadeManager.BlackIn(0.2f);
			m_state = MY_PAGE_STATE.INPUT_WAIT;
		}
		IndicatorView.Stop();
		return m_StSeqResp_MY_PAGE_READ;
	}

	private CIResponse Delegate_MY_PAGE_REGIST(ServerWebRequest req){
		m_StSeqResp_MY_PAGE_REGIST = new StSeqResponse_MY_PAGE_REGIST();
		StartSequenceReq.Parse_MY_PAGE_REGIST(req.stReturn, m_StSeqResp_MY_PAGE_REGIST);
		if(m_StSeqResp_MY_PAGE_REGIST.res_code != 0){
			m_state = MY_PAGE_STATE.ERROR;
		}
		else{
			// The coroutine runs up to its first yield immediately, so the fade and hide happen
			// before MY_PAGE is set; SAFARI_WAIT follows 0.2 s later.
			StartCoroutine(goFadeWebView());
			m_state = MY_PAGE_STATE.MY_PAGE;
		}
		IndicatorView.Stop();
		return m_StSeqResp_MY_PAGE_READ;
	}

	public void ReturnWebView(){
		m_state = MY_PAGE_STATE.SAFARI_WAIT;
		m_safariWaitTime = 1.0f;
	}

	private void TapMenu()
	{
		if(m_OuterUI != null){
			return;
		}
		UICommon uiCommon = GetComponent<UICommon>();
		if(uiCommon){
			// Forwards the tap to the UICommon component with SendMessage when that component is
			// present.
			uiCommon.SendMessage ("PushOtherButton");
		}
		m_OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
		if(m_OuterUI == null){
			return;
		}
	}
}
