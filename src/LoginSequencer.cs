/*
 * Runs account login as a state machine stepped by Update. StartSequence sets AUTH; each request
 * state sends one server request and moves to its WAIT state, and the response callback then picks
 * the next state. A new user goes AUTH, REGIST_ACCOUNT, INPUT_NAME, then REGIST_USER once
 * SetUserName supplies a name, then LOGIN. A known user goes from AUTH straight to LOGIN. The
 * login response sets the base server times and ends in CONNECTED, while a nonzero response code
 * in any callback sets ERROR.
 */
using UnityEngine;

public class LoginSequencer : MonoBehaviour
{
	protected enum State {
		IDLE,
		AUTH,
		AUTH_WAIT,
		REGIST_ACCOUNT,
		REGIST_ACCOUNT_WAIT,
		INPUT_NAME,
		REGIST_USER,
		REGIST_USER_WAIT,
		LOGIN,
		LOGIN_WAIT,
		CONNECTED,
		ERROR,
		MAX
	};
	/// <summary>
	/// Starts as IDLE, the first enum value, so no request is sent until StartSequence is called.
	/// </summary>
	protected State m_state;

	protected DebugAuthResponse m_authResp;
	protected RegistAccountResponse m_registAccountResp;
	protected RegistUserResponse m_registUserResp;
	protected BasePlayerLoginResponse m_loginResp;

	//プロパティ
	protected string m_userName = string.Empty;

	/// <summary>
	/// Stores the auth details in ServerComWork before any later request is built; a nonzero
	/// is_new_user sends the flow into account registration.
	/// </summary>
	private CIResponse authDelegate(ServerWebRequest req){
		m_authResp = new DebugAuthResponse();
		DebugAuth.Parse(req.stReturn,m_authResp);
		if(m_authResp.res_code != 0){
			m_state = State.ERROR;
		}else{
			ServerComWork.SetAuthInfo(m_authResp.m_debugAuth.user_id, m_authResp.m_debugAuth.sim_fqdn, m_authResp.m_debugAuth.act_fqdn, m_authResp.m_debugAuth.act_port, m_authResp.m_debugAuth.serial_id);
			if(m_authResp.m_debugAuth.is_new_user != 0){
				m_state = State.REGIST_ACCOUNT;
			}else{
				m_state = State.LOGIN;
			}
		}
		return m_authResp;
	}
	/// <summary>
	/// Replaces the auth details with those from the registration reply, then waits in INPUT_NAME
	/// for a user name.
	/// </summary>
	private CIResponse registAccountDelegate(ServerWebRequest req){
		m_registAccountResp = new RegistAccountResponse();
		RegistAccount.Parse(req.stReturn, m_registAccountResp);
		if(m_registAccountResp.res_code != 0){
			m_state = State.ERROR;
		}else{
			ServerComWork.SetAuthInfo(m_registAccountResp.m_data.user_id, m_registAccountResp.m_data.sim_fqdn, m_registAccountResp.m_data.act_fqdn, m_registAccountResp.m_data.act_port, m_registAccountResp.m_data.serial_id);
			m_state = State.INPUT_NAME;
		}
		return m_registAccountResp;
	}
	/// <summary>
	/// Updates only ServerComWork.userID, not the full auth details, before moving to LOGIN.
	/// </summary>
	private CIResponse registUserDelegate(ServerWebRequest req){
		m_registUserResp = new RegistUserResponse();
		RegistUser.Parse(req.stReturn, m_registUserResp);

		if(m_registUserResp.res_code != 0){
			m_state = State.ERROR;
		}else{
			ServerComWork.userID = m_registUserResp.m_data.user_id;
			m_state = State.LOGIN;
		}
		return m_registAccountResp;
	}
	private CIResponse loginDelegate(ServerWebRequest req){
		m_loginResp = new BasePlayerLoginResponse();
		BasePlayerLogin.Parse(req.stReturn, m_loginResp);
		if(m_loginResp.res_code != 0){
			m_state = State.ERROR;
		}else{
			// Base times from the server: real time in milliseconds and game time in seconds.
			ServerWebAccessMain.BaseRealTime = m_loginResp.m_loginInfo.real_tm_msec;
			ServerWebAccessMain.BaseGameTime = m_loginResp.m_loginInfo.game_tm_sec;
			m_state = State.CONNECTED;
		}
		return m_loginResp;
	}
	private void errDelegate(ServerConst.RESPONSE_TYPE type, bool isFatal){
	}

	public void StartSequence() {
		m_state = State.AUTH;
	}
	/// <summary>
	/// Sets REGIST_USER whatever the current state; the request goes out on the next Update.
	/// </summary>
	public void SetUserName(string name) {
		m_userName = name;
		m_state = State.REGIST_USER;
	}

	/// <summary>
	/// Only valid after a successful login response, because m_loginResp is null until
	/// loginDelegate runs.
	/// </summary>
	public int GetLoginStartSequence() {
		return m_loginResp.m_loginInfo.start_seq;
	}

	public virtual void Awake() {
	}
	public virtual void Start() {
	}

	public virtual void Update () {
		switch(m_state) {
		case State.IDLE:
			break;
		case State.AUTH:
			// Each request state calls Wakeup before building and sending its request.
			ServerWebAccessMain.Wakeup();
			ServerWebRequest auth_req = DebugAuth.callDelegate(true, new ServerWebRequest.ResponseDelegate(this.authDelegate), new ServerWebRequest.ErrorDelegate(this.errDelegate));
			ServerWebAccessMain.Request(auth_req);
			m_state = State.AUTH_WAIT;
			break;
		case State.AUTH_WAIT:
			break;
		case State.REGIST_ACCOUNT:
			ServerWebAccessMain.Wakeup();
			ServerWebRequest regist_account_req = RegistAccount.callDelegate(true, ServerComWork.stPassword, new ServerWebRequest.ResponseDelegate(registAccountDelegate), new ServerWebRequest.ErrorDelegate(errDelegate));
			ServerWebAccessMain.Request(regist_account_req);
			m_state = State.REGIST_ACCOUNT_WAIT;
			break;
		case State.REGIST_ACCOUNT_WAIT:
			break;
		case State.INPUT_NAME:
			break;
		case State.REGIST_USER:
			ServerWebAccessMain.Wakeup();
				ServerWebRequest regist_user_req = RegistUser.callDelegate(true, m_userName, string.Empty, new ServerWebRequest.ResponseDelegate(registUserDelegate), new ServerWebRequest.ErrorDelegate(errDelegate));
			ServerWebAccessMain.Request(regist_user_req);
			m_state = State.REGIST_USER_WAIT;
			break;
		case State.REGIST_USER_WAIT:
			break;
		case State.LOGIN:
			ServerWebAccessMain.Wakeup();
			ServerWebRequest login_req = BasePlayerLogin.callDelegate(true, new ServerWebRequest.ResponseDelegate(loginDelegate), new ServerWebRequest.ErrorDelegate(errDelegate));
			ServerWebAccessMain.Request(login_req);
			m_state = State.LOGIN_WAIT;
			break;
		case State.LOGIN_WAIT:
			break;
		case State.CONNECTED:
			break;
		case State.ERROR:
			break;
		}
	}
}
