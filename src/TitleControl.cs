/*
 * Drives the title screen: it sets up the web view and background and shows either first-play or
 * returning-player buttons, depending on whether a KCID and password are stored. For a player with
 * a saved world, the start button sends an authentication request. Its callback picks account
 * registration, name entry or a login request, and the login callback picks the next scene from
 * the server's start sequence. Callbacks only set m_state, and Update acts on it on a later frame,
 * ending in END once a scene change has started. m_go_next blocks further button actions after the
 * first one is taken.
 */
using UnityEngine;
using System.Collections;

public class TitleControl : MonoBehaviour
{
	public Camera m_camera;
	public WebViewObject m_webView;
	/// <summary>
	/// True when no KCID or password is stored; decides which set of buttons is shown.
	/// </summary>
	private bool m_first_play;
	public GameObject m_ButtonInvite;
	public GameObject m_ButtonStart;
	public GameObject m_ButtonWorld;
	public GameObject m_ButtonOption;
	public GameObject m_ButtonNew;
	public GameObject m_ButtonHaveAccount;
	public GameObject m_BuildTime;
	public GameObject m_ButtonGroupNetdragon;

	protected float m_time;
	protected float m_nextTime;
	protected bool	m_nextSequence;
	protected string m_nextScene = string.Empty;
	protected StSeqResponse_AUTH m_StSeqResp_AUTH;
	protected BasePlayerLoginResponse m_StSeqResp_LOGIN;
	/// <summary>
	/// Set by the first accepted button action so repeated taps cannot start a second request or
	/// scene change; it is cleared again only after an error dialog is confirmed.
	/// </summary>
	protected bool m_go_next;

	protected TITLE_STATE m_state;

	public GameObject m_ClearButton;
	public GameObject m_world_text;

	public PackedSprite		m_TRatingObj;
	public float m_rating_timer;

	public SpriteText textCaution;

	void Awake()
	{
		// 直接ここに戻ってきた時は明示的に戻さないとタイトル画面からは戻れなくなる
		AppGlobal.webBrowserBackScene = Application.loadedLevelName;

		// iPhone4対応
		m_camera.orthographicSize = AppGlobal.GetStandardOrthographicSize();

		// オープンブラウザコールバック
		m_webView.m_DlgtBlank = OpenBrowser_cb;
		// ウェブビューURL
		m_webView.m_url = ServerComWork.stOpURL + "?version="+ BundleInfo.GetBuildVersion();

		m_time = 0.0f;

		if (m_ClearButton != null) {
			AppUtil.ForceSetActiveRecursively( m_ClearButton, false);
			// The reference is dropped after hiding, and nothing later in this class uses it.
			m_ClearButton = null;
		}

		GameObject prefab_ = ResourceManager.Load(AppGlobal.s_seq_resources_path+"TitleBG") as GameObject;
		GameObject.Instantiate( prefab_);
	}

	void Start()
	{
		IndicatorView.Stop();
		
		BGMManager.Play(BGMManager.RequestID.BGM_000);
		FadeManager.BlackIn(0.2f);
		NativeService.ShowStatusBar(true);// ノーチラスでステータスバー表示

		string auid;
		auid = ServerComWork.UserPrefs.GetUUID();
		// A device identifier is generated and saved only when none is stored yet, so later
		// launches reuse the stored value.
		if(auid == string.Empty)
		{
			auid = BundleInfo.GetUUID();
			ServerComWork.UserPrefs.SetUUID(auid);
			ServerComWork.UserPrefs.Save();
		}

		string kcid     = ServerComWork.UserPrefs.GetKCID();
		string password = ServerComWork.UserPrefs.GetPassword();
		int    worldID  = ServerComWork.UserPrefs.GetWorldID();
		if(kcid == string.Empty || password == string.Empty)
		{
			m_first_play = true;
		}

		if(m_ButtonNew != null)
		{
			AppUtil.ForceSetActiveRecursively(m_ButtonNew, m_first_play);
		}
		if(m_ButtonHaveAccount != null)
		{
			AppUtil.ForceSetActiveRecursively(m_ButtonHaveAccount, m_first_play);
		}
		if(m_ButtonStart != null)
		{
			AppUtil.ForceSetActiveRecursively(m_ButtonStart, !m_first_play);
		}
		if(m_ButtonWorld != null)
		{
			AppUtil.ForceSetActiveRecursively(m_ButtonWorld, !m_first_play);
		}
		if(m_ButtonOption != null)
		{
			AppUtil.ForceSetActiveRecursively(m_ButtonOption, !m_first_play);
		}


		// 共有ボタン非表示
		if(m_ButtonInvite != null)
		{
			AppUtil.ForceSetActiveRecursively(m_ButtonInvite, false);
		}

		if( m_world_text != null ){
			// The world name is shown only for a returning player whose stored world ID is above
			// 0.
			AppUtil.ForceSetActiveRecursively(m_world_text, !m_first_play && 0 < worldID );
		}
		if( m_world_text.activeInHierarchy ){
			// ボタン上に分かりやすく表示
			SystemText_ActiveScript systxt_act = m_world_text.GetComponent<SystemText_ActiveScript>();
			string name = ServerComWork.UserPrefs.GetWorldName();
			systxt_act.Text = name;
		}
		
		AppUtil.ForceSetActiveRecursively(textCaution.gameObject, m_first_play);

		// LORMENIA でタイトル画面表示時の処理を呼ぶ
		LormeniaNoahHandler.GetInstance().OnTitleStart();

		//ネットドラゴングループ関連
		m_ButtonGroupNetdragon.SetActive(false);
	}

	void Update()
	{
		switch(m_state)
		{
			case TITLE_STATE.START:
				break;
			case TITLE_STATE.AUTH_WAIT:
				break;

			// ログインリクエスト
			case TITLE_STATE.LOGIN_REQ:
				// Sent once: the state moves to LOGIN_WAIT right away and Delegate_LOGIN moves it
				// on.
				IndicatorView.Start();
				ServerWebAccessMain.Wakeup();
				ServerWebRequest	wr = BasePlayerLogin.callDelegate(	true,
				                                                  	Delegate_LOGIN, errDelegate);
				ServerWebAccessMain.Request( wr );	
				m_state = TITLE_STATE.LOGIN_WAIT;
				break;
				
			case TITLE_STATE.LOGIN_WAIT:
				break;
			case TITLE_STATE.GO_TO_SCENE:
					// Moving to END keeps the coroutine from being started again on the next
					// frame.
					StartCoroutine( goNext( m_nextScene ) );
					m_state = TITLE_STATE.END;
				break;

			// 固有名称登録	
			case TITLE_STATE.GO_TO_REGIST_NAME:	
					// Delegate_AUTH sets REGIST_ACCOUNT for a new user, who goes to the opening;
					// otherwise the player only lacks a name and goes to name entry.
					if(AppGlobal.start_seq_auth_type == AppGlobal.START_SEQ_AUTH_TYPE.REGIST_ACCOUNT)
					{
						StartCoroutine(goNext("OpeningStart"));
					} else
					{
						StartCoroutine(goNext("UserNameEntry"));
					}
					m_state = TITLE_STATE.END;
				break;

			// 何もしない
			case TITLE_STATE.END:
				break;
			case TITLE_STATE.ERROR:
				// When the error dialog is closed with OK, the buttons are unlocked and the web
				// view, hidden while the dialog was up, is shown again; the player retries by
				// pressing a button.
				if( ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK )
				{
					m_go_next = false;
					m_state = TITLE_STATE.AUTH_WAIT;
					m_webView.Show();
				}
				break;
		}
		
		// エラーが出ている間WEBビューを消しておく
		if( ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.DISPLAY )
		{
			if( m_webView != null )
			{
				if( m_webView.IsShow() )
				{
					m_webView.Hide();
				}
			}
		}
	}

	// ゲームスタートボタンが押された
	private void StartButton_cb()
	{
		if( m_go_next == false )
		{
			int worldID = ServerComWork.UserPrefs.GetWorldID();
			
			// 認証リクエスト
			if( worldID != 0 )
			{
				// Loading in the web view is stopped before the request; the reply is handled in
				// Delegate_AUTH.
				m_webView.StopLoading();
				IndicatorView.Start();
				ServerWebAccessMain.Wakeup();
				string kcid		 = ServerComWork.UserPrefs.GetKCID();
				string password  = ServerComWork.UserPrefs.GetPassword();
				MLTable.Language language = ServerComWork.UserPrefs.GetLanguage();
				string buildVersion = BundleInfo.GetBuildVersion();
				string invite_cid    = NativeService.GetInviteParamCid();
				string invite_serial = NativeService.GetInviteParamSerial();
				ServerWebRequest	wr = StartSequenceReq.callDelegate_AUTH( true, worldID, kcid,
				                                                 password,
				                                                 language,
				                                                 buildVersion,
				                                                 invite_cid,
				                                                 invite_serial,
				                                                 Delegate_AUTH , errDelegate );
				ServerWebAccessMain.Request( wr );
				m_state = TITLE_STATE.AUTH_WAIT;
			// 選択ビュー
			}else{
				AppGlobal.worldSelectOrigin = AppGlobal.WorldSelectOrigin.TITLE;
				StartCoroutine( goNext( "WorldSelect" ) );
			}
			// Set in both branches, so the buttons are locked whether a request was sent or a
			// scene change began.
			m_go_next = true;
		}
	}

	// オプションボタンが押された
	private void OptionButton_cb()
	{
		if( m_go_next == false )
		{
			StartCoroutine( goNext( "Option" ) );
			m_go_next = true;
		}
	}

	// ワールド変更ボタンが押された(プレイ中)
	private void WorldButton_cb()
	{
		if( m_go_next == false )
		{
			m_go_next = true;
			AppGlobal.worldSelectOrigin = AppGlobal.WorldSelectOrigin.TITLE;
			StartCoroutine( goNext( "WorldSelect" ) );
		}
	}

	// 友達に教えるボタンが押された
	private void InviteButton_cb()
	{
		if( m_go_next == false )
		{
			BundleInfo.OpenURL( AppGlobal.m_invite_url );
		}
	}
	// はじめからプレイボタン
	private void NewButton_cb()
	{
		if( m_go_next == false )
		{
			m_go_next = true;
			string kcid		 = ServerComWork.UserPrefs.GetKCID();
			string password  = ServerComWork.UserPrefs.GetPassword();
			// Without stored credentials the player goes to KCID entry in new-play mode; with
			// them, straight to world selection.
			if(kcid == string.Empty || password == string.Empty)
			{
				AppGlobal.m_kcid_entry_in = AppGlobal.KCID_ENTRY_IN.TITLE_NEW;
				StartCoroutine( goNext( "KCIDEntry" ) );
			}
			else
			{
				StartCoroutine( goNext( "WorldSelect" ) );
			}
		}
	}

	// 引継ぎボタン
	private void HaveAccountButton_cb()
	{
		// Marks KCID entry as reached from the existing-account button, then changes scene.
		AppGlobal.m_kcid_entry_in = AppGlobal.KCID_ENTRY_IN.TITLE_HAVE_ACCOUNT;
		StartCoroutine( goNext( "KCIDEntry" ) );
	}
	
	// ゲーム案内ボタンが押された
	private void InfoButton_cb()
	{
		BundleInfo.OpenURL( ServerComWork.stUseragreeURL );
	}

	// 開かれた時
	private void OpenBrowser_cb()
	{
		LormeniaNoahHandler.GetInstance().OnTitleEnd();
	}


	// 次のシーンへ飛ぶ
	private IEnumerator goNext( string nextScene )
	{
		// LORMENIA でタイトル画面終了時の処理を呼ぶ
		LormeniaNoahHandler.GetInstance().OnTitleEnd();
		
		// The 0.2 second wait below matches this fade, so the scene loads only after the screen is
		// black.
		FadeManager.BlackOut(0.2f);
		
		if(m_webView != null)
		{
			m_webView.Hide();
		}
		
		// 次のシーンのデータをプリフェッチ
		CNetworkPrefetch.instance.Prefetch( nextScene );
		
		yield return new WaitForSeconds( 0.2f );
		NativeService.ShowStatusBar(false);// ノーチラスでステータスバー非表示
		SceneTransitionScript.LoadLevel( nextScene );
	}


	// =============================================================
	// コールバックメソッド

	// 認証コールバック==========================================
	private CIResponse Delegate_AUTH( ServerWebRequest req )
	{
		m_StSeqResp_AUTH = new StSeqResponse_AUTH();
		StartSequenceReq.Parse_AUTH( req.stReturn, m_StSeqResp_AUTH );
		// A non-zero res_code is a failure: the state goes to ERROR and Update waits for the error
		// dialog to be confirmed.
		if( m_StSeqResp_AUTH.res_code != 0 )
		{
			m_state = TITLE_STATE.ERROR;
		}else{
			ServerComWork.SetAuthInfo( m_StSeqResp_AUTH.m_data.user_id, m_StSeqResp_AUTH.m_data.sim_fqdn, m_StSeqResp_AUTH.m_data.act_fqdn, m_StSeqResp_AUTH.m_data.act_port, string.Empty );
			// A new user gets REGIST_ACCOUNT and goes on to the opening, and a user with a name
			// logs in. The rest get REGIST_NAME and go on to name entry; Update makes both scene
			// choices on a later frame.
			if( m_StSeqResp_AUTH.m_data.is_new_user == 1 )			// 新規アカウント登録
			{
				m_state = TITLE_STATE.GO_TO_REGIST_NAME;
				AppGlobal.start_seq_auth_type = AppGlobal.START_SEQ_AUTH_TYPE.REGIST_ACCOUNT;
			} else if( m_StSeqResp_AUTH.m_data.exist_user_name == 1 )	// ログイン可能
			{
				m_state = TITLE_STATE.LOGIN_REQ;
			} else {
				m_state = TITLE_STATE.GO_TO_REGIST_NAME;				// ユーザーネーム登録
				AppGlobal.start_seq_auth_type = AppGlobal.START_SEQ_AUTH_TYPE.REGIST_NAME;
			}

			// The invite code is cleared only after a successful authentication; its values were
			// already sent with the request.
			NativeService.ClearInviteCode();

			// 招待コード取得
			string invite_cid    = NativeService.GetInviteParamCid();
			string invite_serial = NativeService.GetInviteParamSerial();
			
			// APP側の名前を初期化する
			AppGlobal.Init();
		}
		// The indicator started by StartButton_cb or by the LOGIN_REQ state is stopped on both
		// success and failure.
		IndicatorView.Stop();
		return m_StSeqResp_AUTH;
	}
	
	// ログインコールバック==========================================
	private CIResponse Delegate_LOGIN( ServerWebRequest req )
	{
		m_StSeqResp_LOGIN = new BasePlayerLoginResponse();
		BasePlayerLogin.Parse( req.stReturn, m_StSeqResp_LOGIN );
		if( m_StSeqResp_LOGIN.res_code != 0 )
		{
			m_state = TITLE_STATE.ERROR;
		}else{
			// The next scene comes from the server's start_seq value; a value of 6 also sets
			// start_seq_opening_gacha_after.
			m_nextScene = StartSequenceReq.GetLoginNextScene( m_StSeqResp_LOGIN.m_loginInfo.start_seq );
			if( m_StSeqResp_LOGIN.m_loginInfo.start_seq == 6 )
			{
				AppGlobal.start_seq_opening_gacha_after = true;
			}
			m_state = TITLE_STATE.GO_TO_SCENE;
			
			// The server's real time in milliseconds and game time in seconds become
			// ServerWebAccessMain's base times.
			ServerWebAccessMain.BaseRealTime = m_StSeqResp_LOGIN.m_loginInfo.real_tm_msec;
			ServerWebAccessMain.BaseGameTime = m_StSeqResp_LOGIN.m_loginInfo.game_tm_sec;
		}
		IndicatorView.Stop();
		return m_StSeqResp_LOGIN;
	}

	private void errDelegate( ServerConst.RESPONSE_TYPE type , bool isFatal )
	{

	}


	public void ClearPrefs()
	{
	}


	#region ネットドラゴンのフォーラム等に接続ボタンクリック時はの処理
	private void NetdragonButtonPlatform_cb()
	{
		NativeService.NdEnterPlatform();
	}
	
	private void NetdragonButtonAppBBS_cb()
	{
		NativeService.NdEnterAppBBS();
	}
	
	private void NetdragonButtonFeedback_cb()
	{
		NativeService.NdUserFeedback();
	}
	#endregion
}
