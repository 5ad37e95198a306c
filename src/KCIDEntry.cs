/*
 * Runs an account ID and password entry screen as a state machine that Update polls every frame.
 * Start picks create or check mode from AppGlobal.m_kcid_entry_in. Button callbacks, fade
 * coroutines and server response delegates only change m_state, and Update acts on the new state
 * on a later frame. Confirming stores the ID and password in UserPrefs and sets AUTH_REQ, which
 * sends a KCID_INPUT request. Its response leads to success, a general error, or an ID-taken error
 * that starts a recommendation request. The static CheckKCID and CheckPassword remove characters
 * that AppGlobal rejects.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using ServerDataDefine;

public class KCIDEntry : MonoBehaviour{
	public string m_NextScene;
	/// <summary>
	/// A nonzero res_code equal to this value sends the screen to KCID_EXIST_ERROR and the
	/// recommendation flow, not to the plain ERROR state.
	/// </summary>
	protected const int ResCode_KCID_EXIST_ERROR = 12006;
	
	public UITextField m_TextFieldKCID;
	public UITextField m_TextFieldPwd;
	
	public UIButton m_ConfirmButton;
	public GenericWindow m_ConfirmWindow;
	public GameObject m_KCIDWindow;
	public KCIDRecommendWindow m_RecommendWindow;
	public GenericWindow m_SuccessWindow;
	public GenericWindow m_FailedWindow;
	
	public SystemText_ActiveScript m_check_text_1;
	public SystemText_ActiveScript m_check_text_kcid;
	public SystemText_ActiveScript m_check_text_pass;
	public Camera m_camera;
	public GameObject m_check_msg_obj;
	public GameObject m_new_msg_obj;
	public GameObject m_success_check_msg_obj;
	public GameObject m_success_new_msg_obj;
	public GameObject m_setumei_obj;
	public GameObject m_param_obj;
	public GameObject m_inviteButton;		// 招待ボタン
	public GameObject m_reissueButton;		// パスワード再発行ボタン
		
	/// <summary>
	/// These are static, so they keep their value across scene loads; Start sets both back to false
	/// each time the screen opens.
	/// </summary>
	public static bool s_check_kcid = false;//KCID IDチェック文字
	public static bool s_check_pswd = false;//KCID パスワードチェック文字

	/// <summary>
	/// Written by callbacks, coroutines and network delegates, and read only in Update, so a change
	/// takes effect on the next frame.
	/// </summary>
	private KCID_ENTRY_STATE m_state;
	
	protected StSeqResponse_KCID_INPUT m_StSeqResp_KCID_INPUT = null;
	protected StSeqResponse_KCID_RECOMMEND m_StSeqResp_KCID_RECOMMEND = null;
	
	/// <summary>
	/// 1 means check an existing account and 0 means create one. It is sent in the KCID_INPUT
	/// request, decides whether confirming asks first, and picks the success message.
	/// </summary>
	private int m_input_type;
	
	public UITextField m_text_field_kcid;
	public UITextField m_text_field_pswd;

	public SystemTextFieldScript m_text_field_kcid_sc;
	public SystemTextFieldScript m_text_field_pswd_sc;
	
	// Use this for initialization
	void Start (){
		FadeManager.SetBlack();
		FadeManager.BlackIn(0.2f);
		
		// Stays disabled until both fields hold text; the KCID_CHECK and KCID_CREATE states in
		// Update toggle it from then on.
		m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		
		m_TextFieldKCID.type = TouchScreenKeyboardType.EmailAddress;		//コード変更：KeybordType変更
		m_TextFieldPwd.type = TouchScreenKeyboardType.ASCIICapable;
		
		m_TextFieldKCID.SetValidationDelegate(new UITextField.ValidationDelegate(AppGlobal.validationDelegateKCID));
		m_TextFieldPwd.SetValidationDelegate(new UITextField.ValidationDelegate(AppGlobal.validationDelegatePassword));
		
		// The visible System text fields use the static filters below, so typed characters that
		// fail AppGlobal's checks are removed.
		m_text_field_kcid_sc.SetValueChangeTextDelegate(validationDelegateKCID_System);
		m_text_field_pswd_sc.SetValueChangeTextDelegate(validationDelegatePassword_System);
		
		m_ConfirmWindow.Close();
		m_SuccessWindow.Close();
		m_FailedWindow.Close();
		m_RecommendWindow.Close();
		
		AppGlobal.worldSelectOrigin = AppGlobal.WorldSelectOrigin.START_SEQ;
		m_NextScene = "WorldSelect";

		// Only TITLE_HAVE_ACCOUNT starts check mode; every other entry value, including unlisted
		// ones, starts create mode. The chosen init state runs on the first Update.
		switch (AppGlobal.m_kcid_entry_in){
		case AppGlobal.KCID_ENTRY_IN.TITLE_NEW:
		case AppGlobal.KCID_ENTRY_IN.OPTION:
		default:
			m_state = KCID_ENTRY_STATE.KCID_CREATE_INIT;
			break;
		case AppGlobal.KCID_ENTRY_IN.TITLE_HAVE_ACCOUNT:
			m_state = KCID_ENTRY_STATE.KCID_CHECK_INIT;
			break;
		}
		string uuid = ServerComWork.UserPrefs.GetUUID();
		
		s_check_kcid = false;
		s_check_pswd = false;
	}
	//KCIDエディットフィールド
	protected void valueChangedDelegateKC(IUIObject obj){
	}
	//パスワードエディットフィールド
	protected void valueChangedDelegatePWD (IUIObject obj){
	}
	
	/// <summary>
	/// Create mode shows this button only when m_invite_url is not empty.
	/// </summary>
	private void InviteButton_cb(){
		BundleInfo.OpenURL(AppGlobal.m_invite_url);
		return;
	}
	private void ReissueButton_cb(){
		//遷移先
		AppGlobal.PasswordReissueIn = AppGlobal.PASSWORD_REISSUE_IN.KCID_ENTRY;//パスワード再発行「KCID入力シーン」から遷移
		// PasswordReissueIn records that the reissue scene was opened from here, before the fade
		// and scene load.
		StartCoroutine(WaitFadeOut("PasswordReissue"));
		return;
	}
	protected void setKCIDWindowCommon(){
	}
	
	void Update (){
		switch (m_state){
		case KCID_ENTRY_STATE.IDLE:
			break;
		// The WAIT state stops Update from starting a new fade coroutine every frame; after 0.2
		// seconds the coroutine sets the init state.
		case KCID_ENTRY_STATE.NEXT_CHECK:
			StartCoroutine(WaitFadeOutSequence(KCID_ENTRY_STATE.KCID_CHECK_INIT));
			m_state = KCID_ENTRY_STATE.WAIT_CHECK;
			break;
		case KCID_ENTRY_STATE.NEXT_CREATE:
			StartCoroutine(WaitFadeOutSequence(KCID_ENTRY_STATE.KCID_CREATE_INIT));
			m_state = KCID_ENTRY_STATE.WAIT_CREATE;
			break;
		case KCID_ENTRY_STATE.WAIT_CHECK:
		case KCID_ENTRY_STATE.WAIT_CREATE:
			break;
		
		// Check mode fills both fields from the saved ID and password, so a returning user can
		// confirm without typing.
		case KCID_ENTRY_STATE.KCID_CHECK_INIT:
			FadeManager.BlackIn(0.2f);
			
			//IDとパスワードの両方をセット
			AppUtil.ForceSetActiveRecursively(m_KCIDWindow, true);
			// The UITextField objects are hidden; all input goes through the SystemTextFieldScript
			// fields.
			AppUtil.ForceSetActiveRecursively(m_text_field_kcid.gameObject, false);
			AppUtil.ForceSetActiveRecursively(m_text_field_pswd.gameObject, false);
			m_text_field_kcid_sc.Text = ServerComWork.UserPrefs.GetKCID();
			m_text_field_pswd_sc.Text = ServerComWork.UserPrefs.GetPassword();

			GenericWindow win1 = m_KCIDWindow.GetComponentInChildren<GenericWindow>();
			win1.SetButton();

			AppUtil.ForceSetActiveRecursively((m_check_msg_obj), false);
			AppUtil.ForceSetActiveRecursively((m_new_msg_obj), false);

			// Setting the state partway through the case has no effect until the next frame; the
			// rest of the case still runs now.
			m_state = KCID_ENTRY_STATE.KCID_CHECK;
			AppUtil.ForceSetActiveRecursively((m_setumei_obj), false);
			
			AppUtil.ForceSetActiveRecursively((m_inviteButton), false);			// 招待ボタン非表示
			AppUtil.ForceSetActiveRecursively((m_reissueButton), true);			// パスワード再発行ボタン表示
			
			// KCID
			m_param_obj.transform.position = new Vector3(m_param_obj.transform.position.x, (-70), m_param_obj.transform.position.z);
			
			// KCID入力
			m_input_type = 1;

			break;
			
		case KCID_ENTRY_STATE.KCID_CREATE_INIT:
			FadeManager.BlackIn(0.2f);
			
			AppUtil.ForceSetActiveRecursively(m_KCIDWindow, true);
			AppUtil.ForceSetActiveRecursively(m_text_field_kcid.gameObject, false);
			AppUtil.ForceSetActiveRecursively(m_text_field_pswd.gameObject, false);
			m_text_field_kcid_sc.Text = string.Empty;
			m_text_field_pswd_sc.Text = string.Empty;

			GenericWindow win2 = m_KCIDWindow.GetComponentInChildren<GenericWindow>();
			win2.SetButton();

			AppUtil.ForceSetActiveRecursively((m_check_msg_obj), false);
			AppUtil.ForceSetActiveRecursively((m_new_msg_obj), false);
			m_state = KCID_ENTRY_STATE.KCID_CREATE;

			if( 0 >= AppGlobal.m_invite_url.Length ){
				AppUtil.ForceSetActiveRecursively((m_inviteButton), false);			// 招待ボタン非表示
			}else{
				AppUtil.ForceSetActiveRecursively((m_inviteButton), true);			// 招待ボタン表示
			}
			AppUtil.ForceSetActiveRecursively((m_reissueButton), false);			// パスワード再発行ボタン非表示
			
			// KCID
			m_param_obj.transform.position = new Vector3(m_param_obj.transform.position.x, (-70), m_param_obj.transform.position.z);

			// KCID作成
			m_input_type = 0;
			break;
		// Fades out, then RETURN_FADE_IN hides the KCID window and parks the screen in IDLE.
		case KCID_ENTRY_STATE.RETURN_FADE_OUT:
			StartCoroutine(WaitFadeOutSequence(KCID_ENTRY_STATE.RETURN_FADE_IN));
			m_state = KCID_ENTRY_STATE.RETURN_FADE_OUT_WAIT;
			break;
		case KCID_ENTRY_STATE.RETURN_FADE_OUT_WAIT:
			break;
		
		case KCID_ENTRY_STATE.RETURN_FADE_IN:
			FadeManager.BlackIn(0.2f);
			
			AppUtil.ForceSetActiveRecursively(m_KCIDWindow, false);
				
			m_state = KCID_ENTRY_STATE.IDLE;
			break;
		
		// Each frame, NORMAL becomes DISABLED if either field is empty, and DISABLED becomes
		// NORMAL once both have text. Any other control state is left alone.
		case KCID_ENTRY_STATE.KCID_CHECK:
		case KCID_ENTRY_STATE.KCID_CREATE:
			
			//入力チェック
			switch(m_ConfirmButton.controlState){
				case UIButton.CONTROL_STATE.NORMAL:
					if( m_text_field_kcid_sc.Text.Length <= 0 || m_text_field_pswd_sc.Text.Length <= 0 ){
						m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
					}
					break;
				case UIButton.CONTROL_STATE.DISABLED:
					if( m_text_field_kcid_sc.Text.Length > 0 && m_text_field_pswd_sc.Text.Length > 0 ){
						m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
					}
					break;
			}
			break;
		
		case KCID_ENTRY_STATE.KCID_RECOMMEND:
			break;
		
		// Reads back the values that SaveAndRequest just stored and sends one request. Moving to
		// AUTH_WAIT in the same frame keeps it from being sent again; Delegate_KCID_INPUT handles
		// the reply.
		case KCID_ENTRY_STATE.AUTH_REQ:
			IndicatorView.Start();
			ServerWebAccessMain.Wakeup();
			string uuid = ServerComWork.UserPrefs.GetUUID();
			string kcid = ServerComWork.UserPrefs.GetKCID();
			string pswd = ServerComWork.UserPrefs.GetPassword();
			MLTable.Language lang = ServerComWork.UserPrefs.GetLanguage();
			int dev_id = ServerComWork.UserPrefs.GetDeviceType();
			string paramCid = NativeService.GetInviteParamCid();		// 招待情報Cid(パラメータ引き渡し)
			string paramSerial = NativeService.GetInviteParamSerial();	// 招待情報シリアルNo(パラメータ引き渡し)
			ServerWebRequest req = StartSequenceReq.callDelegate_KCID_INPUT(true, uuid, m_input_type, kcid, pswd, lang, dev_id, paramCid, paramSerial, this.Delegate_KCID_INPUT, this.errDelegate );
			ServerWebAccessMain.Request(req);
			
			m_state = KCID_ENTRY_STATE.AUTH_WAIT;
			break;
		case KCID_ENTRY_STATE.AUTH_WAIT:
			break;
			
		case KCID_ENTRY_STATE.OK_WAIT_SUCCESS:
			break;
		case KCID_ENTRY_STATE.OK_WAIT_FAILED:
			break;
		
		// NEXT comes from PushSuccessOKButton. END stops Update from acting while WaitFadeOut
		// loads m_NextScene, which Start set to WorldSelect.
		case KCID_ENTRY_STATE.NEXT:
			StartCoroutine(WaitFadeOut(m_NextScene));
			m_state = KCID_ENTRY_STATE.END;
			break;
		case KCID_ENTRY_STATE.END:
			break;
		// After the error dialog closes with OK, entry resumes in KCID_CHECK. PushConfirmOKButton
		// accepts that state in both modes and still branches on m_input_type.
		case KCID_ENTRY_STATE.ERROR:
			if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK){
				m_state = KCID_ENTRY_STATE.KCID_CHECK;
			}
			break;
		// StartRecommend changes the state at once, so this fires only once per OK.
		case KCID_ENTRY_STATE.KCID_EXIST_ERROR:
			if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK){
				StartRecommend();
			}
			break;
		}
	}
	/// <summary>
	/// Puts the chosen ID in the field and sets KCID_CHECK so PushConfirmOKButton passes its state
	/// guard. In create mode this opens the confirm window showing the chosen ID.
	/// </summary>
	private void PushRecommendButton(int index){
		m_text_field_kcid_sc.Text = m_RecommendWindow.GetKCID(index);
		m_RecommendWindow.Close();
		m_state = KCID_ENTRY_STATE.KCID_CHECK;
		PushConfirmOKButton();
	}
	private void PushRecommendButton1(){
		PushRecommendButton(0);
	}
	private void PushRecommendButton2(){
		PushRecommendButton(1);
	}
	private void PushRecommendButton3(){
		PushRecommendButton(2);
	}
	/// <summary>
	/// Returns to create mode and keeps whatever ID is in the field.
	/// </summary>
	private void PushRecommendButtonCancel(){
		m_state = KCID_ENTRY_STATE.KCID_CREATE;
		m_RecommendWindow.Close();
	}
	
	/// <summary>
	/// Ignored unless the screen is IDLE, so a press during a fade or request does nothing.
	/// </summary>
	private void PushCreateButton(){
		if (m_state != KCID_ENTRY_STATE.IDLE) return;
		
		m_state = KCID_ENTRY_STATE.NEXT_CREATE;
	}
	private void PushCheckButton(){
		if (m_state != KCID_ENTRY_STATE.IDLE) return;
		
		m_state = KCID_ENTRY_STATE.NEXT_CHECK;
	}
	
	/// <summary>
	/// Check mode saves and sends right away. Create mode fills the confirm message from string 227
	/// with both placeholders removed, copies the typed ID and password into the confirm labels,
	/// and opens the confirm window. The back handler is registered only when the window is closed,
	/// so repeated presses do not register it twice.
	/// </summary>
	private void PushConfirmOKButton(){
		if((m_state == KCID_ENTRY_STATE.KCID_CHECK) || (m_state == KCID_ENTRY_STATE.KCID_CREATE)){		//コード変更：追加
			if(m_input_type == 1){
				SaveAndRequest();
			}else{
				m_check_text_1.m_Text = string.Format(MLTable.GetString(227));
		
				m_check_text_1.m_Text = m_check_text_1.m_Text.Replace("[NEW_KCID_01]", string.Empty);
				m_check_text_1.m_Text = m_check_text_1.m_Text.Replace("[NEW_PASSWORD_01]", string.Empty);
		
				m_check_text_1.DrawText();
		
				m_check_text_kcid.m_Text = m_text_field_kcid_sc.m_Text;		//コード変更：修正
				m_check_text_pass.m_Text = m_text_field_pswd_sc.m_Text;		//コード変更：修正
				if (!m_ConfirmWindow.IsOpen()){
					QuitManager.RegisterBackDelegate(PushConfirmCheckCancelButton);
				}
				m_ConfirmWindow.Open();
			}
		}
	}
	
	/// <summary>
	/// In create mode, clears the stored ID and password. Invite data is cleared in every state.
	/// The screen is left only from KCID_CHECK or KCID_CREATE: to AccountTop when it was entered
	/// from OPTION, otherwise to title.
	/// </summary>
	private void PushConfirmCancelButton(){
		if (m_state == KCID_ENTRY_STATE.KCID_CREATE){
			ServerComWork.UserPrefs.SetKCID(string.Empty);
			ServerComWork.UserPrefs.SetPassword(string.Empty);
			ServerComWork.UserPrefs.Save();
		}

		// 招待情報破棄
		NativeService.ClearInviteCode();

		if ((m_state == KCID_ENTRY_STATE.KCID_CHECK) || (m_state == KCID_ENTRY_STATE.KCID_CREATE)){		//コード変更：追加
			if (AppGlobal.m_kcid_entry_in == AppGlobal.KCID_ENTRY_IN.OPTION){
				m_state = KCID_ENTRY_STATE.END;
				StartCoroutine(WaitFadeOut("AccountTop"));
			}
			else{
				StartCoroutine(WaitFadeOut("title"));
			}
		}
	}
	
	private void PushConfirmCheckOKButton(){
		if((m_state == KCID_ENTRY_STATE.KCID_CHECK) || (m_state == KCID_ENTRY_STATE.KCID_CREATE)){		//コード変更：追加
			SaveAndRequest();
		}
	}
	/// <summary>
	/// The header is rebuilt after the new ID and password are stored, so the coming request uses
	/// them. The back handler is unregistered only if the window is open, matching how it was
	/// registered.
	/// </summary>
	private void SaveAndRequest(){
		ServerComWork.UserPrefs.SetKCID(m_text_field_kcid_sc.Text);
		ServerComWork.UserPrefs.SetPassword(m_text_field_pswd_sc.Text);
		ServerComWork.CreateHeader();
		if (m_ConfirmWindow.IsOpen()){
			QuitManager.UnregisterBackDelegate(PushConfirmCheckCancelButton);
		}
		m_ConfirmWindow.Close();
		m_state = KCID_ENTRY_STATE.AUTH_REQ;
	}
	
	/// <summary>
	/// Closes the confirm window without changing state, so the user can edit the fields and
	/// confirm again.
	/// </summary>
	private void PushConfirmCheckCancelButton(){
		if (m_ConfirmWindow.IsOpen()){
			QuitManager.UnregisterBackDelegate(PushConfirmCheckCancelButton);
		}
		m_ConfirmWindow.Close();
	}
	
	/// <summary>
	/// Unregisters itself as the back handler before leaving, then NEXT fades out to m_NextScene.
	/// </summary>
	private void PushSuccessOKButton(){
		if (m_SuccessWindow.IsOpen()){
			QuitManager.UnregisterBackDelegate(PushSuccessOKButton);
		}
		m_SuccessWindow.Close();
		m_state = KCID_ENTRY_STATE.NEXT;
	}
	
	/// <summary>
	/// Clears every saved preference, then refreshes the two UITextField values from the cleared
	/// store.
	/// </summary>
	public void ClearPrefs(){
		ServerComWork.UserPrefs.Clear();
		m_TextFieldKCID.Text = ServerComWork.UserPrefs.GetKCID();
		m_TextFieldPwd.Text = ServerComWork.UserPrefs.GetPassword();
	}

	/// <summary>
	/// The 0.2-second wait matches the fade length, so the scene loads once the screen is black.
	/// </summary>
	System.Collections.IEnumerator WaitFadeOut(string next_scene){
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneManager.LoadLevel(next_scene);
	}
	
	/// <summary>
	/// The same fade, but it sets a state when done; Update handles that state on a later frame.
	/// </summary>
	System.Collections.IEnumerator WaitFadeOutSequence(KCID_ENTRY_STATE state){
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		m_state = state;
	}
	
	/// <summary>
	/// Parses the reply into m_StSeqResp_KCID_INPUT. A nonzero res_code means 12006 leads to
	/// KCID_EXIST_ERROR and anything else to ERROR. Zero opens the success window with its OK as
	/// the back handler. The indicator stops on every path.
	/// </summary>
	CIResponse Delegate_KCID_INPUT(ServerWebRequest req){
		m_StSeqResp_KCID_INPUT = new StSeqResponse_KCID_INPUT();
		StartSequenceReq.Parse_KCID_INPUT(req.stReturn, m_StSeqResp_KCID_INPUT);
		
		if (m_StSeqResp_KCID_INPUT.res_code != 0){
			if(m_StSeqResp_KCID_INPUT.res_code == ResCode_KCID_EXIST_ERROR){
				m_state = KCID_ENTRY_STATE.KCID_EXIST_ERROR;
			}else{
				m_state = KCID_ENTRY_STATE.ERROR;
			}
		}else{
			m_state = KCID_ENTRY_STATE.OK_WAIT_SUCCESS;
			
			if (!m_SuccessWindow.IsOpen()){
				QuitManager.RegisterBackDelegate(PushSuccessOKButton);
			}
			m_SuccessWindow.Open();

			// 招待情報破棄
			NativeService.ClearInviteCode();
			string paramCid = NativeService.GetInviteParamCid();
			string paramSerial = NativeService.GetInviteParamSerial();

			// Check mode shows the check message. Create mode shows the new-account message, sets
			// the user-creation reward flag and sends the two user-creation event notifications.
			if( m_input_type == 1 ){
				AppUtil.ForceSetActiveRecursively((m_success_check_msg_obj), true);
				AppUtil.ForceSetActiveRecursively((m_success_new_msg_obj), false);
			}else{
				AppUtil.ForceSetActiveRecursively((m_success_check_msg_obj), false);
				AppUtil.ForceSetActiveRecursively((m_success_new_msg_obj), true);
	
				// ユーザー作成実行報酬リクエストを発行
				NativeService.SetUserCreateRewardFlag();
				NativeService.NotifyAppsFlyerUserCreateEvent();
				NativeService.NotifyFoxUserCreateEvent();				
			}
		}
		IndicatorView.Stop();
		return m_StSeqResp_KCID_INPUT;
	}
	
	/// <summary>
	/// The state changes before the window opens, so the KCID_EXIST_ERROR case does not call this
	/// again. Open shows the window with every ID button hidden until results arrive.
	/// </summary>
	private void StartRecommend(){
		m_state = KCID_ENTRY_STATE.KCID_RECOMMEND;
		IndicatorView.Start();
		m_RecommendWindow.Open();
		StartCoroutine(CoStartRecommend());
	}
	
	/// <summary>
	/// Checks once per frame until ServerWebAccessMain reports it is waiting, then requests
	/// recommendations based on the ID already saved in UserPrefs.
	/// </summary>
	private IEnumerator CoStartRecommend(){
		while (!ServerWebAccessMain.IsWaiting()){
			yield return null;
		}
		
		ServerWebAccessMain.Wakeup();
		string kcid = ServerComWork.UserPrefs.GetKCID();
		MLTable.Language lang = ServerComWork.UserPrefs.GetLanguage();
		ServerWebRequest req = StartSequenceReq.callDelegate_KCID_RECOMMEND(true, kcid, lang, this.Delegate_KCID_RECOMMEND, this.errDelegate );
		ServerWebAccessMain.Request(req);
		yield return null;
	}
	
	/// <summary>
	/// On failure, closes the window and returns to KCID_EXIST_ERROR. On success, shows one button
	/// per returned ID. The indicator stops either way.
	/// </summary>
	private CIResponse Delegate_KCID_RECOMMEND(ServerWebRequest req){
		m_StSeqResp_KCID_RECOMMEND = new StSeqResponse_KCID_RECOMMEND();
		StartSequenceReq.Parse_KCID_RECOMMEND(req.stReturn, m_StSeqResp_KCID_RECOMMEND);
		
		if (m_StSeqResp_KCID_RECOMMEND.res_code != 0){
			m_state = KCID_ENTRY_STATE.KCID_EXIST_ERROR;
			m_RecommendWindow.Close();
		}else{
			// KCIDをセットしてから、確認ウィンドウを表示する
			m_RecommendWindow.SetListKCID(m_StSeqResp_KCID_RECOMMEND.kcid);
		}
		IndicatorView.Stop();
		return m_StSeqResp_KCID_RECOMMEND;
	}

	private void errDelegate(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
	}

	public static string validationDelegateKCID_System (string str){
		return CheckKCID (str);
	}
	public static string validationDelegatePassword_System (string str){
		return CheckPassword (str);
	}

	/// <summary>
	/// Removes every occurrence of each rejected character. For example, if '#' is rejected,
	/// "ab#c#" becomes "abc": the loop walks the original characters, so the second '#' finds
	/// nothing left to remove. Empty input returns empty.
	/// </summary>
	public static string CheckKCID (string str){
		string result_str = str;
		char[] chArr = result_str.ToCharArray();
		foreach (char c in chArr){
			if (!AppGlobal.isValidCharKCID (c)){
				string str_1char = c.ToString();
				result_str = result_str.Replace (str_1char, string.Empty);
			}
		}
		return result_str;
	}
	
	/// <summary>
	/// Uses the same removal as CheckKCID, with AppGlobal's password character rule.
	/// </summary>
	public static string CheckPassword (string str){
		string result_str = str;
		char[] chArr = result_str.ToCharArray();
		foreach (char c in chArr){
			if (!AppGlobal.isValidCharPassword (c)){
				string str_1char = c.ToString();
				result_str = result_str.Replace (str_1char, string.Empty);
			}
		}
		return result_str;
	}
}
