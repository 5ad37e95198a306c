/*
 * Shows the terms-of-use text fetched from the server and records the player's agreement. Start
 * resolves the UUID (creating and saving one if none is stored), sizes the WebText view and blacks
 * out the screen. REQUEST sends SHOW_POLICY; Delegate_SHOW_POLICY opens the version window when
 * is_starting is 0 and otherwise moves to FADE_IN, which shows the content. OK during INPUT_WAIT
 * sends AGREE_POLICY; its delegate saves the UUID and sets NEXT, which after 0.2 s loads the title
 * scene and marks the policy as read.
 */
using UnityEngine;

public class PolicyControl : MonoBehaviour
{
	protected enum Sequence
	{
		REQUEST = 0,
		RES_WAIT,
		FADE_IN,
		INPUT_WAIT,
		RES_WAIT_AGREE,
		NEXT,
		ERROR,
		ERROR_VERSION,
		SKIP,
		END,
		MAX,
	}
	private Sequence m_seq;
	/// <summary>
	/// Countdown for NEXT, set to 0.2 by Delegate_AGREE_POLICY to match the blackout and the text
	/// fade-out.
	/// </summary>
	private float    m_nextTime;

	

	protected StSeqResponse_SHOW_POLICY		m_StSeqResp_SHOW_POLICY;				// レスポンステータス格納リスト
	protected StSeqResponse_AGREE_POLICY	m_StSeqResp_AGREE_POLICY;				// レスポンステータス格納リスト
	public	string							m_uuid = string.Empty;

	public	ReportTextAreaSystemScript		m_PolicyText;
	public	WebText							m_WebText;
	/// <summary>
	/// Start applies a 640 by 320 view area; m_view_pos_x stays 0, so the text is placed at (0, 20)
	/// and keeps its z.
	/// </summary>
	private	int								m_view_area_x = 640;
	private	int								m_view_area_y = 320;
	private	int								m_view_pos_x;
	private	int								m_view_pos_y = 20;

	public	GameObject						m_CancelWindow;
	public	GenericWindow					m_PolicyWindow;
	public	GameObject						m_VersionWindowObj;
	public	GenericWindow					m_VersionWindow;
	public	SystemText_ActiveScript			m_error_version_text;

	public	UIButton						m_okButton;
	public	UIButton						m_cancelButton;

	// Use this for initialization
	
	private void Awake()
	{
		// Gives the OK and Cancel buttons their select and cancel click sounds.
		AudioSource seSelectPrefab = SEManager.GetSEInstance("SE_00_SELECT").GetComponent<AudioSource>();
		m_okButton.soundOnClick = seSelectPrefab;
		seSelectPrefab = SEManager.GetSEInstance("SE_00_CANCEL").GetComponent<AudioSource>();
		m_cancelButton.soundOnClick = seSelectPrefab;
	}

	void Start()
	{
		m_seq = Sequence.REQUEST;
		m_nextTime = 0.0f;

		FadeManager.SetBlack();

		AppUtil.ForceSetActiveRecursively(m_CancelWindow, false);

		string uuid_str = ServerComWork.UserPrefs.GetUUID();
		// With no stored UUID, one is taken from BundleInfo and saved at once, so later runs reuse
		// it.
		if(uuid_str == string.Empty){
			m_uuid = BundleInfo.GetUUID();
			ServerComWork.UserPrefs.SetUUID(m_uuid);
			ServerComWork.UserPrefs.Save();
		} else {
			m_uuid = uuid_str;
		}


		// 表示エリアと表示位置を設定
		m_WebText.m_ViewableArea.x = m_view_area_x;
		m_WebText.m_ViewableArea.y = m_view_area_y;
		m_WebText.gameObject.transform.position = new Vector3(m_view_pos_x, m_view_pos_y, m_WebText.gameObject.transform.position.z);
		m_WebText.Hide ();

		BGMManager.Stop ();
	}
	
	// Update is called once per frame
	void Update()
	{
		switch(m_seq){
		case Sequence.REQUEST:
			IndicatorView.Start();
			// The state changes before the request is sent, so SHOW_POLICY goes out once; RES_WAIT
			// idles until the delegate answers.
			m_seq = Sequence.RES_WAIT;
			ServerWebAccessMain.Wakeup();
			{
				MLTable.Language lang = ServerComWork.UserPrefs.GetLanguage();
				string app_version = BundleInfo.GetBuildVersion();
				ServerWebRequest webreq = StartSequenceReq.callDelegate_SHOW_POLICY(true, m_uuid, lang, app_version, new ServerWebRequest.ResponseDelegate(Delegate_SHOW_POLICY), new ServerWebRequest.ErrorDelegate(StartSequenceReq.errDelegate));
				ServerWebAccessMain.Request(webreq);
			}
			break;
		case Sequence.RES_WAIT:
			break;
		case Sequence.FADE_IN:
			FadeManager.BlackIn();
			m_seq = Sequence.INPUT_WAIT;
			{
				// Reached only after Delegate_SHOW_POLICY stored a response with res_code 0 and a
				// non-zero is_starting.
				string text = m_StSeqResp_SHOW_POLICY.m_data.policy.content;
				m_WebText.Text = text;
				m_WebText.FadeIn(0.2f);
				m_WebText.Show();
			}
			break;
		case Sequence.INPUT_WAIT:
			break;
		case Sequence.RES_WAIT_AGREE:
			break;
		case Sequence.NEXT:
			m_nextTime -= Time.deltaTime;
			if(m_nextTime < 0.0f){
				IndicatorView.Stop();
				SceneManager.LoadLevel ("title");
				// The read flag is set in the same frame that the title scene load is requested.
				ServerComWork.UserPrefs.SetReadedPolicy(1);
			}
			break;
		case Sequence.ERROR:
			if(ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK){
				IndicatorView.Stop();
				SceneManager.LoadLevel ("title");
			}
			break;
		// Update has no transition out of ERROR_VERSION, so the version window stays up.
		case Sequence.ERROR_VERSION:
			break;
		case Sequence.SKIP:
			// 次の画面に遷移
			SceneManager.LoadLevel ("title");
			m_seq = Sequence.END;
			break;
		case Sequence.END:
			break;
		}
		// 規約取得エラーの対応：こちらに処理をしないと、エラー画面のwindowが閉じない状態になる
		if(ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY){
			// Checked every frame whatever the state; while the error dialog is shown, the policy
			// window and text are hidden once.
			if(m_PolicyWindow.gameObject.activeInHierarchy == true) {
				AppUtil.ForceSetActiveRecursively(m_PolicyWindow.gameObject, false);
				AppUtil.ForceSetActiveRecursively(m_WebText.gameObject, false);
				m_WebText.Hide ();
			}
		}
	}

	/// <summary>
	/// Moving to RES_WAIT_AGREE makes the OK and Cancel callbacks, which require INPUT_WAIT, ignore
	/// further presses.
	/// </summary>
	protected void OKSequence ()
	{
		IndicatorView.Start();
		m_seq = Sequence.RES_WAIT_AGREE;
		ServerWebAccessMain.Wakeup();
		{
			MLTable.Language lang = ServerComWork.UserPrefs.GetLanguage();
			ServerWebRequest webreq = StartSequenceReq.callDelegate_AGREE_POLICY(true, m_uuid, lang, new ServerWebRequest.ResponseDelegate(Delegate_AGREE_POLICY), new ServerWebRequest.ErrorDelegate(StartSequenceReq.errDelegate));
			ServerWebAccessMain.Request(webreq);
		}
	}

	public void OKButton_cb()
	{
		if(m_seq == Sequence.INPUT_WAIT){
			OKSequence ();
		}
	}

	public void CancelButton_cb()
	{
		if(m_seq == Sequence.INPUT_WAIT){
			// Swaps the policy view for the confirmation window; m_seq stays INPUT_WAIT, and
			// CancelOKButton_cb reverses the swap.
			AppUtil.ForceSetActiveRecursively(m_CancelWindow, true);
			AppUtil.ForceSetActiveRecursively(m_PolicyWindow.gameObject, false);
			AppUtil.ForceSetActiveRecursively(m_WebText.gameObject, false);
			m_WebText.Hide ();
		}
	}

	public void CancelOKButton_cb()
	{
		AppUtil.ForceSetActiveRecursively(m_CancelWindow, false);
		AppUtil.ForceSetActiveRecursively(m_PolicyWindow.gameObject, true);
		AppUtil.ForceSetActiveRecursively(m_WebText.gameObject, true);
		m_PolicyWindow.SetButton();
		m_WebText.Show ();
	}

	//----------------------------------------------
	// リクエストの処理
	//----------------------------------------------
	private CIResponse Delegate_SHOW_POLICY(ServerWebRequest req)
	{
		m_StSeqResp_SHOW_POLICY = new StSeqResponse_SHOW_POLICY();
		StartSequenceReq.Parse_SHOW_POLICY(req.stReturn, m_StSeqResp_SHOW_POLICY);
		if(m_StSeqResp_SHOW_POLICY.res_code != 0){
			m_seq = Sequence.ERROR;
		}
		else {
			//メイン画面に渡すために招待用URLをAppGlobalにセットしておく。
			AppGlobal.m_invite_url = m_StSeqResp_SHOW_POLICY.m_data.invite_url;
			// バージョン情報が表示可能か判別
			if(m_StSeqResp_SHOW_POLICY.m_data.is_starting == 0) {
				FadeManager.BlackIn();
				m_WebText.FadeIn (0.2f);
				m_seq = Sequence.ERROR_VERSION;
				AppUtil.ForceSetActiveRecursively(m_PolicyWindow.gameObject, false);
				AppUtil.ForceSetActiveRecursively(m_WebText.gameObject, false);
				m_WebText.Hide ();
				AppUtil.ForceSetActiveRecursively( m_VersionWindowObj, true );
				m_VersionWindow.Open();
				string meg = m_StSeqResp_SHOW_POLICY.m_data.message;
				// 改行処理
				meg = meg.Replace("<BR>", "\n");
				m_error_version_text.Text = meg;
			} else {
				m_seq = Sequence.FADE_IN;
			}
		}
		// Stops the indicator in every branch, including errors.
		IndicatorView.Stop();
		
		return m_StSeqResp_SHOW_POLICY;
	}

	//----------------------------------------------
	// リクエストの処理
	//----------------------------------------------
	private CIResponse Delegate_AGREE_POLICY(ServerWebRequest req)
	{
		m_StSeqResp_AGREE_POLICY = new StSeqResponse_AGREE_POLICY();
		StartSequenceReq.Parse_AGREE_POLICY(req.stReturn, m_StSeqResp_AGREE_POLICY);
		if(m_StSeqResp_AGREE_POLICY.res_code != 0){
			        m_seq = Sequence.ERROR;
				  }
		else {
			// The UUID is saved again only after the server accepts the agreement.
			ServerComWork.UserPrefs.SetUUID(m_uuid);
			ServerComWork.UserPrefs.Save();

			FadeManager.BlackOut();
			m_nextTime = 0.2f;
			m_seq = Sequence.NEXT;
			m_WebText.FadeOut(0.2f);
		}
		
		return m_StSeqResp_AGREE_POLICY;
	}

	//----------------------------------------------------------------
	void OnGUI()
	{
	}

}
