/*
 * Runs the account setup flow that ends in the HomeSelect scene: authenticate, register a new
 * account if needed, let the player enter and confirm a name, register it, then log in. Each
 * network step uses a pair of states: one sends the request and moves to a WAIT state, and the
 * response callback sets the next state. A failed response records in m_errorReturnState the state
 * to retry from and switches to ERROR. Update returns to that state once the error dialog is
 * confirmed with OK. Both text fields share one filter that strips every character except ASCII
 * letters, digits, '_', '-' and '.'.
 */
using UnityEngine;

public class UserNameEntry : MonoBehaviour
{
	protected enum State
	{
		IDLE = 0,
		AUTH,
		AUTH_WAIT,
		REGIST_ACCOUNT,
		REGIST_ACCOUNT_WAIT,
		INPUT_NAME,
		INPUT_NAME_WAIT,
		NAME_CHECK_WAIT,
		REGIST_USER,
		REGIST_USER_WAIT,
		LOGIN,
		LOGIN_WAIT,
		FADE_OUT,
		CONNECTED,
		ERROR,
		MAX,

	};
	protected State m_state;
	protected StSeqResponse_AUTH m_StSeqResp_AUTH;
	protected RegistAccountResponse m_registAccountResp;
	protected RegistUserResponse	m_registUserResp;
	protected BasePlayerLoginResponse		m_loginResp;

	public GameObject m_nameObject;
	public GameObject m_inviteObject;

	protected string m_userName   = string.Empty;
	protected string m_inviteName = string.Empty;

	protected UITextField m_nameText;
	protected UITextField m_inviteText;
	
	public GameObject m_decideWindow;
	public SystemText_ActiveScript m_decideText;
	
	private float m_fade_timer;
	/// <summary>
	/// State to resume after an error dialog; each failing callback overwrites it before switching
	/// to ERROR.
	/// </summary>
	private State m_errorReturnState = State.INPUT_NAME_WAIT;


	

	CIResponse registAccountDelegate( ServerWebRequest req )
	{
		m_registAccountResp = new RegistAccountResponse();
		RegistAccount.Parse( req.stReturn, m_registAccountResp );
		if( m_registAccountResp.res_code != 0 )
		{
			// On error the state falls to ERROR, and after the dialog it returns to account
			// registration.
			m_errorReturnState = State.REGIST_ACCOUNT;
			m_state = State.ERROR;
		}else{
			// The user ID from the account registration is stored before the name step begins.
			ServerComWork.userID = m_registAccountResp.m_data.user_id;
			m_state = State.INPUT_NAME;
		}
		IndicatorView.Stop();
		return m_registAccountResp;
	}

	CIResponse registUserDelegate( ServerWebRequest req )
	{
		m_registUserResp = new RegistUserResponse();
		RegistUser.Parse( req.stReturn, m_registUserResp );
		if( m_registUserResp.res_code != 0 )
		{
			// A rejected name sends the player back to name input rather than resending the same
			// name.
			m_errorReturnState = State.INPUT_NAME_WAIT;
			m_state = State.ERROR;
		}else{
			ServerComWork.userID = m_registUserResp.m_data.user_id;
			m_state = State.LOGIN;
		}
		IndicatorView.Stop();
		return m_registUserResp;
	}
	
	CIResponse loginDelegate( ServerWebRequest req )
	{
		m_loginResp = new BasePlayerLoginResponse();
		BasePlayerLogin.Parse( req.stReturn, m_loginResp );
		if( m_loginResp.res_code != 0 )
		{
			m_errorReturnState = State.LOGIN;
			m_state = State.ERROR;
		}else{
			// On success the screen fades to black, and FADE_OUT counts down the same 0.2 seconds
			// before CONNECTED.
			m_state = State.FADE_OUT;
			FadeManager.BlackOut( 0.2f );
			m_fade_timer = 0.2f;
			
			ServerWebAccessMain.BaseRealTime = m_loginResp.m_loginInfo.real_tm_msec;
			ServerWebAccessMain.BaseGameTime = m_loginResp.m_loginInfo.game_tm_sec;
		}
		IndicatorView.Stop();
		return m_loginResp;
	}
	

	void errDelegate( ServerConst.RESPONSE_TYPE type , bool isFatal )
	{
	}
	
	public void StartSequence()
	{
		m_state = State.AUTH;
	}
	
	public int GetLoginStartSequence()
	{
		// m_loginResp is assigned only in loginDelegate, so call this only after a login response
		// has arrived.
		return m_loginResp.m_loginInfo.start_seq;
	}
	
	public virtual void Awake()
	{
		ServerComWork.CreateHeader();
        // Both text fields are cached here so that Start, which Unity runs after Awake, can
        // register their validation delegates.
        m_nameText = m_nameObject.GetComponent<UITextField>();
		m_inviteText = m_inviteObject.GetComponent<UITextField>();
	}
	
	public virtual void Start()
	{
		FadeManager.BlackIn(0.2f);
		
		AppUtil.ForceSetActiveRecursively(m_decideWindow,false);
		
		// Moves to AUTH, so the first Update sends the authentication request.
		StartSequence();
		
		BGMManager.Play(BGMManager.RequestID.BGM_010);

		// バリデーションデリゲートを登録
		m_nameText.SetValidationDelegate( validationDelegateName );
		m_inviteText.SetValidationDelegate( validationDelegateName );
		
	}

	public virtual void Update()
	{
		switch( m_state )
		{
		case State.IDLE:	// 何もしていない
		default:
			break;
			
		case State.AUTH:	// 認証リクエスト
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();
			// Authentication uses the stored world ID, credentials and language plus any pending
			// invite parameters; the reply goes to Delegate_AUTH.
			int worldId = ServerComWork.UserPrefs.GetWorldID();
			string kcid		 = ServerComWork.UserPrefs.GetKCID();
			string password  = ServerComWork.UserPrefs.GetPassword();
			MLTable.Language language = ServerComWork.UserPrefs.GetLanguage();
			string buildVersion = BundleInfo.GetBuildVersion();
			string invite_cid    = NativeService.GetInviteParamCid();
			string invite_serial = NativeService.GetInviteParamSerial();
			ServerWebRequest	wr0 = StartSequenceReq.callDelegate_AUTH( true, worldId, kcid,
			                                                 password,
			                                                 language,
			                                                 buildVersion,
			                                                 invite_cid,
			                                                 invite_serial,
			                                                 Delegate_AUTH , errDelegate );
			ServerWebAccessMain.Request( wr0 );
			m_state = State.AUTH_WAIT;
			break;
		case State.AUTH_WAIT:
			break;

		// アカウント新規登録
		case State.REGIST_ACCOUNT:
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();
			// Registers an account with ServerComWork.stPassword; the reply goes to
			// registAccountDelegate.
			ServerWebRequest	wr1 = RegistAccount.callDelegate( true, ServerComWork.stPassword, registAccountDelegate , errDelegate );
			ServerWebAccessMain.Request( wr1 );	
			m_state = State.REGIST_ACCOUNT_WAIT;
			break;
		case State.REGIST_ACCOUNT_WAIT:
			break;
		case State.INPUT_NAME:
			// INPUT_NAME passes straight on to INPUT_NAME_WAIT, where the screen waits for
			// NameOK_cb.
			m_state = State.INPUT_NAME_WAIT;
			break;
		case State.INPUT_NAME_WAIT:
			break;
		case State.NAME_CHECK_WAIT:
			break;

		// 固有名称登録
		case State.REGIST_USER:
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();
			// Sends the name and invite text captured in NameOK_cb.
			ServerWebRequest	wr2 = RegistUser.callDelegate( true, m_userName, m_inviteName, registUserDelegate , errDelegate );
			ServerWebAccessMain.Request( wr2 );	
			m_state = State.REGIST_USER_WAIT;
			break;
		case State.REGIST_USER_WAIT:
			break;

		// ログイン
		case State.LOGIN:
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();
			ServerWebRequest	wr3 = BasePlayerLogin.callDelegate( true, loginDelegate , errDelegate );
			ServerWebAccessMain.Request( wr3 );	
			m_state = State.LOGIN_WAIT;
			break;
		case State.LOGIN_WAIT:
			break;
		
		case State.FADE_OUT:
			// Example: with the 0.2 s timer and 0.016 s frames, the state reaches CONNECTED after
			// 13 frames (0.2 / 0.016 = 12.5).
			if( m_fade_timer > 0.0f )	// wait
			{
				m_fade_timer -= Time.deltaTime;
				if( m_fade_timer <= 0.0f )
				{
					m_state = State.CONNECTED;
				}
			}
			break;
		// 接続完了
		case State.CONNECTED:
			SceneManager.LoadLevel( "HomeSelect");
			break;
		case State.ERROR:
			if( ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK )
			{
				m_state = m_errorReturnState;
			}
			break;
		}
	}

	// 名前が入力され決定された
	public void NameOK_cb()
	{
		// Acts only while waiting for input, so a second press while the confirm window is open is
		// ignored.
		if( m_state == State.INPUT_NAME_WAIT )
		{
			// 入力された名前を取得
			m_userName = m_nameText.Text;
			m_inviteName = m_inviteText.Text;
			
			m_state = State.NAME_CHECK_WAIT;
			
			// 確認ウィンドウに入力した名前を表示
			QuitManager.RegisterBackDelegate( DecideNG_cb );
			AppUtil.ForceSetActiveRecursively(m_decideWindow,true);
			string decideText = string.Format(MLTable.GetString( (ushort)1750 ));
			// The "[name]" placeholder in string 1750 is replaced with the entered name before it
			// is shown in the confirm window.
			decideText = decideText.Replace( "[name]" , m_userName );
			m_decideText.Text = decideText;
			
		}

	}

	// 確認ウィンドウでOKが入力された
	public void DecideOK_cb()
	{
		if( m_state == State.NAME_CHECK_WAIT )
		{
			QuitManager.UnregisterBackDelegate( DecideNG_cb );
			// REGIST_USER makes the next Update send the registration.
			m_state = State.REGIST_USER;
			AppUtil.ForceSetActiveRecursively(m_decideWindow,false);
		}
	}
	
	// 確認ウィンドウでNGが入力された
	public void DecideNG_cb()
	{
		if( m_state == State.NAME_CHECK_WAIT )
		{
			QuitManager.UnregisterBackDelegate( DecideNG_cb );
			m_state = State.INPUT_NAME_WAIT;
			// ウィンドウ非表示
			AppUtil.ForceSetActiveRecursively(m_decideWindow,false);
		}
	}
	
	private CIResponse Delegate_AUTH( ServerWebRequest req )
	{
		m_StSeqResp_AUTH = new StSeqResponse_AUTH();
		StartSequenceReq.Parse_AUTH( req.stReturn, m_StSeqResp_AUTH );
		// On failure the state falls to ERROR, and after the dialog authentication is retried.
		if( m_StSeqResp_AUTH.res_code != 0 )
		{
			m_errorReturnState = State.AUTH;
			m_state = State.ERROR;
		}else{
			ServerComWork.SetAuthInfo( m_StSeqResp_AUTH.m_data.user_id, m_StSeqResp_AUTH.m_data.sim_fqdn, m_StSeqResp_AUTH.m_data.act_fqdn, m_StSeqResp_AUTH.m_data.act_port, string.Empty );
			// New users register an account first, users with a name log in directly, and the rest
			// go straight to name input.
			if( m_StSeqResp_AUTH.m_data.is_new_user == 1 )			// 新規アカウント登録
			{
				m_state = State.REGIST_ACCOUNT;
				AppGlobal.start_seq_auth_type = AppGlobal.START_SEQ_AUTH_TYPE.REGIST_ACCOUNT;
			} else if( m_StSeqResp_AUTH.m_data.exist_user_name == 1 )	// ログイン可能
			{
				m_state = State.LOGIN;
			} else {
				m_state = State.INPUT_NAME_WAIT;						// ユーザーネーム登録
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
		IndicatorView.Stop();
		return m_StSeqResp_AUTH;
	}

	/// <summary>
	/// 指定された文字が使用可能かを返す
	/// </summary>
	/// <returns>
	/// true:使用可能.
	/// </returns>
	/// <param name='c'>
	/// 判定する文字.
	/// </param>
	protected bool isValidChar( char c )
	{
		// 半角英数と「_」「-」「.」は有効
		if(
			( 'a' <= c && c <= 'z' ) ||
				( 'A' <= c && c <= 'Z' ) ||
				( '0' <= c && c <= '9' ) ||
				(c=='_') || (c=='-')|| (c=='.')
			){
			return true;
		}
		// Any other character, including non-ASCII letters and spaces, is rejected.
		return false;
	}
	
	// 固有名称バリデーションデリゲート
	protected string validationDelegateName( UITextField fld , string text , ref int insertionPoint )
	{
		// Each invalid character removes all of its occurrences from the text, so "ab c!" becomes
		// "abc"; the filtered string is returned and insertionPoint is not changed here.
		string str = text;
		char[] c = str.ToCharArray();
		foreach( char temp in c ){
			if( isValidChar( temp ) == false ){
				string strC = temp.ToString();
				str = str.Replace( strC , string.Empty );
			}
		}
		return str;
	}
}
