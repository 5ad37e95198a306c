/*
 * Runs the account-change screen, which links the account to an email address or to a second
 * account on an iPhone or Android device, through a server. Each user action builds a request and
 * sets m_state to a waiting value. The matching response delegate later reads m_state to pick
 * which window to open next, so m_state must be set before the request's response comes back.
 * Update polls the text fields each frame to enable or disable the two submit buttons. Windows are
 * switched by forcing a GameObject active and then opening its GenericWindow, and closed in the
 * reverse order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AccountChangeApplicationScript : MonoBehaviour {
	public UIManager m_uiManager;

	public GameObject m_WindowAccountChangeObj;
	public GameObject m_WindowCheckObj;
	public GameObject m_WindowConfirmObj;
	public GameObject m_WindowKC1Obj;
	public GameObject m_WindowKC1CheckObj;
	public GameObject m_WindowKC1CheckOKObj;
	public GameObject m_WindowKC1EndObj;

	public UIStateToggleBtn m_ButtonAndroid;
	public UIStateToggleBtn m_ButtonIphone;

	public GenericWindow m_WindowAccountChange;
	public GenericWindow m_WindowCheck;
	public GenericWindow m_WindowConfirm;
	public GenericWindow m_WindowKC1;
	public GenericWindow m_WindowKC1Check;
	public GenericWindow m_WindowKC1CheckOK;
	public GenericWindow m_WindowKC1End;

	public SystemText_ActiveScript m_TextCheckKC1Mail;
	public SystemText_ActiveScript m_TextConfirmationEmail;
	public SystemText_ActiveScript m_TextEmailEnd;

	public UITextField m_TextFieldEmail;
	public UITextField m_TextFieldKC1Email;
	public UITextField m_TextFieldKC1Pass;

	public UIButton m_ConfirmButton;
	public UIButton m_KC1Button;
	public UIButton m_KC1OKButton;

	/// <summary>
	/// Hold the last parsed server responses; each delegate replaces its field with a new object on
	/// every response.
	/// </summary>
	protected StSeqResponse_OTHER_ACCOUNT_EDIT m_StSeqResp_OTHER_ACCOUNT_EDIT;
	protected StSeqResponse_OTHER_ACCOUNT_UPDATE m_StSeqResp_OTHER_ACCOUNT_UPDATE;

	public GameObject m_text_other;

	/// <summary>
	/// Fades the screen in from black over 0.2 seconds and keeps UI input locked for the same
	/// 0.2-second wait, so no taps land during the fade.
	/// </summary>
	private IEnumerator CoStart()
	{
		if(m_uiManager){
			m_uiManager.LockInput();
		}
		
		FadeManager.SetBlack();
		FadeManager.BlackIn(0.2f);
		
		yield return new WaitForSeconds(0.2f);
		
		if(m_uiManager){
			m_uiManager.UnlockInput();
		}
	}
	
	/// <summary>
	/// Request flow: ST_REQ sends the initial edit request; each *_WAIT value marks a request in
	/// flight and tells the response delegates which branch to take. ERROR is set on any non-zero
	/// response code.
	/// </summary>
	public enum ACCOUNT_CHANGE_STATE : int {
		ST_REQ = 0,
		ST_REQ_WAIT,
		INPUT_WAIT,
		REQ_WAIT,
		OK_WAIT,
		CHECK_REQ_WAIT,
		KC1_REQ_WAIT,
		END,
		ERROR,
	}

	public enum KC1_DEVICE_TYPE : int {
		NONE = 0,
		IPHONE,
		ANDROID,
	}
	
	/// <summary>
	/// Update sends the initial edit request only when this holds ST_REQ; with this default of
	/// INPUT_WAIT, that branch runs only if the value is changed, for example in the inspector.
	/// </summary>
	public ACCOUNT_CHANGE_STATE m_state = ACCOUNT_CHANGE_STATE.INPUT_WAIT;
	/// <summary>
	/// Stays NONE until the user taps one of the device toggles, and the KC1 OK button stays
	/// disabled while it is NONE.
	/// </summary>
	public KC1_DEVICE_TYPE m_kc1_device_type;

	void Start()
	{
		m_TextFieldEmail.SetValidationDelegate(AppGlobal.validationDelegateMail);
		m_TextFieldKC1Email.SetValidationDelegate(AppGlobal.validationDelegateMail);
		m_TextFieldKC1Pass.SetValidationDelegate(AppGlobal.validationDelegatePassword);

		m_kc1_device_type = KC1_DEVICE_TYPE.NONE;

		// State 0 is used as unselected and 1 as selected, matching TapIphone and TapAndroid.
		m_ButtonIphone.SetToggleState(0);
		m_ButtonAndroid.SetToggleState(0);

		StartCoroutine(CoStart());
	}

	void Update()
	{
		switch( m_state ) {
		// Sends the edit request with command 0 once, then moves to ST_REQ_WAIT so later frames do
		// not send it again. Delegate_OTHER_ACCOUNT_EDIT then fills the email field with the
		// stored address.
		case ACCOUNT_CHANGE_STATE.ST_REQ:
		{
			IndicatorView.Start();
			
			ServerWebAccessMain.Wakeup();

			// 送信
			string kc_id = ServerComWork.UserPrefs.GetKCID();
			string kc_pass = ServerComWork.UserPrefs.GetPassword();
			MLTable.Language lang = ServerComWork.UserPrefs.GetLanguage();
			int command = 0;

			ServerWebRequest req;

			req = StartSequenceReq.callDelegate_OTHER_ACCOUNT_EDIT(
				kc_id, kc_pass, lang, command, true,
				Delegate_OTHER_ACCOUNT_EDIT,
				StartSequenceReq.errDelegate);
			
			ServerWebAccessMain.Request(req);
			
			m_state = ACCOUNT_CHANGE_STATE.ST_REQ_WAIT;
			
			break;
		}
		// The waiting states do nothing per frame; only the response delegates move m_state on.
		case ACCOUNT_CHANGE_STATE.ST_REQ_WAIT:
		{
			break;
		}
		case ACCOUNT_CHANGE_STATE.INPUT_WAIT:
		{
			break;
		}
		case ACCOUNT_CHANGE_STATE.REQ_WAIT:
		{
			break;
		}
		case ACCOUNT_CHANGE_STATE.KC1_REQ_WAIT:
		{
			break;
		}
		case ACCOUNT_CHANGE_STATE.OK_WAIT:
		{
			break;
		}
		case ACCOUNT_CHANGE_STATE.CHECK_REQ_WAIT:
		{
			break;
		}
		case ACCOUNT_CHANGE_STATE.END:
		{
			break;
		}
		case ACCOUNT_CHANGE_STATE.ERROR:
		{
			if(ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK){
			}
			break;
		}
		}
		// Enables the confirm button only while the email field has text, for example "" keeps it
		// DISABLED and "a" makes it NORMAL on the next frame. Any other control state is left
		// alone.
		switch( m_ConfirmButton.controlState ) {
		case UIButton.CONTROL_STATE.NORMAL:
		{
			if(m_TextFieldEmail.Text.Length <=0){
				m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
			break;
		}
		case UIButton.CONTROL_STATE.DISABLED:
		{
			if(m_TextFieldEmail.Text.Length >0){
				m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			break;
		}
		}
		// The KC1 OK button needs a non-empty email, a non-empty password and a chosen device; if
		// any one of these is missing, the button drops back to DISABLED.
		switch( m_KC1OKButton.controlState ) {
		case UIButton.CONTROL_STATE.NORMAL:
		{
			if(m_TextFieldKC1Email.Text.Length <=0 || m_TextFieldKC1Pass.Text.Length <=0 || m_kc1_device_type == KC1_DEVICE_TYPE.NONE){
				m_KC1OKButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
			break;
		}
		case UIButton.CONTROL_STATE.DISABLED:
		{
			if(m_TextFieldKC1Email.Text.Length >0 && m_TextFieldKC1Pass.Text.Length >0 && m_kc1_device_type != KC1_DEVICE_TYPE.NONE){
				m_KC1OKButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			break;
		}
		}
	}
	
	/// <summary>
	/// Shows the confirmation window, filling the [MAIL_ADDRESS_01] placeholder in string table
	/// entry 301 with the typed address.
	/// </summary>
	public void TapEmailButton()
	{
		AppUtil.ForceSetActiveRecursively(m_WindowConfirmObj, true);
		m_WindowConfirm.Open();

		string text = String.Format(MLTable.GetString(301));
		text = text.Replace("[MAIL_ADDRESS_01]", m_TextFieldEmail.Text);
		m_TextConfirmationEmail.Text = text;
	}
	
	/// <summary>
	/// Sends the update request with command 0, the typed address as other_account, and an empty
	/// new account and device kind. REQ_WAIT makes Delegate_OTHER_ACCOUNT_UPDATE close the
	/// confirmation window and open the check window.
	/// </summary>
	public void TapEmailConfirmOK()
	{
		IndicatorView.Start();
		
		ServerWebAccessMain.Wakeup();
		
		// 送信
		string kc_id = ServerComWork.UserPrefs.GetKCID();
		string kc_pass = ServerComWork.UserPrefs.GetPassword();
		string other_account = m_TextFieldEmail.Text;
		string new_account = String.Empty;
		MLTable.Language lang = ServerComWork.UserPrefs.GetLanguage();
		int command = 0;
		string device_kind = String.Empty;

		ServerWebRequest req;

		req = StartSequenceReq.callDelegate_OTHER_ACCOUNT_UPDATE(
			kc_id, kc_pass, other_account, new_account, lang, command, device_kind, true,
			Delegate_OTHER_ACCOUNT_UPDATE,
			StartSequenceReq.errDelegate);
		
		ServerWebAccessMain.Request(req);
		
		m_state = ACCOUNT_CHANGE_STATE.REQ_WAIT;
	}
	
	public void TapEmailConfirmCancel()
	{
		m_WindowConfirm.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowConfirmObj, false);
	}

	/// <summary>
	/// Leaves for the AccountTop scene after the email change has been checked.
	/// </summary>
	public void TapCheckOK()
	{
		StartCoroutine(WaitFadeOut("AccountTop"));
	}

	/// <summary>
	/// Asks the server with command 1 whether a device account is already linked. KC1_REQ_WAIT
	/// makes the edit delegate show either the end window or the KC1 input window.
	/// </summary>
	public void TapKC1Button()
	{
		IndicatorView.Start();
		
		ServerWebAccessMain.Wakeup();
		
		// 送信
		string kc_id = ServerComWork.UserPrefs.GetKCID();
		string kc_pass = ServerComWork.UserPrefs.GetPassword();
		MLTable.Language lang = ServerComWork.UserPrefs.GetLanguage();
		int command = 1;

		ServerWebRequest req;

		req = StartSequenceReq.callDelegate_OTHER_ACCOUNT_EDIT(
			kc_id, kc_pass, lang, command, true,
			Delegate_OTHER_ACCOUNT_EDIT,
			StartSequenceReq.errDelegate);
		
		ServerWebAccessMain.Request(req);
		
		m_state = ACCOUNT_CHANGE_STATE.KC1_REQ_WAIT;
	}
	
	/// <summary>
	/// Shows the check window with both the typed email and the typed password substituted into
	/// string table entry 296.
	/// </summary>
	public void TapKC1OK()
	{
		AppUtil.ForceSetActiveRecursively(m_WindowKC1CheckObj, true);
		m_WindowKC1Check.Open();

		string text = String.Format(MLTable.GetString(296));
		text = text.Replace("[MAIL_ADDRESS_01]", m_TextFieldKC1Email.Text);
		text = text.Replace("[PASSWORD_01]", m_TextFieldKC1Pass.Text);
		m_TextCheckKC1Mail.Text = text;
	}
	
	public void TapKC1Cancel()
	{
		m_WindowKC1.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowKC1Obj, false);
		AppUtil.ForceSetActiveRecursively(m_WindowAccountChangeObj, true);
		m_WindowAccountChange.Open();
	}
	
	/// <summary>
	/// Sends the update request with command 1. The password field goes in as new_account, and
	/// device_kind is "kca" for Android and "kc1" for everything else, NONE included.
	/// CHECK_REQ_WAIT sends the response into the update delegate's else branch.
	/// </summary>
	public void TapKC1CheckOK()
	{
		m_WindowKC1Check.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowKC1CheckObj, false);

		IndicatorView.Start();
		
		ServerWebAccessMain.Wakeup();
		
		// 送信
		string kc_id = ServerComWork.UserPrefs.GetKCID();
		string kc_pass = ServerComWork.UserPrefs.GetPassword();
		string other_account = m_TextFieldKC1Email.Text;
		string new_account = m_TextFieldKC1Pass.Text;
		MLTable.Language lang = ServerComWork.UserPrefs.GetLanguage();
		int command = 1;
		string device_kind = string.Empty;
		if(m_kc1_device_type == KC1_DEVICE_TYPE.ANDROID){
			device_kind = "kca";
		}
		else{
			device_kind = "kc1";	// IPHONEもandroid以外だったらkc1
		}

		ServerWebRequest req;

		req = StartSequenceReq.callDelegate_OTHER_ACCOUNT_UPDATE(
			kc_id, kc_pass, other_account, new_account, lang, command, device_kind, true,
			Delegate_OTHER_ACCOUNT_UPDATE,
			StartSequenceReq.errDelegate);
		
		ServerWebAccessMain.Request(req);
		
		m_state = ACCOUNT_CHANGE_STATE.CHECK_REQ_WAIT;
		
	}
	
	public void TapKC1CheckCancel()
	{
		m_WindowKC1Check.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowKC1CheckObj, false);
	}
	
	public void TapBack()
	{
		StartCoroutine(WaitFadeOut("AccountTop"));
	}

	/// <summary>
	/// After a successful link, closes the result window and the KC1 input window and shows the end
	/// window, whose address text the update delegate has already set.
	/// </summary>
	public void TapKC1CheckOKOK()
	{
		m_WindowKC1CheckOK.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowKC1CheckOKObj, false);

		m_WindowKC1.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowKC1Obj, false);

		AppUtil.ForceSetActiveRecursively(m_WindowKC1EndObj, true);
		m_WindowKC1End.Open();
	}
	
	public void TapKC1EndOK()
	{
		m_WindowKC1End.Close();
		AppUtil.ForceSetActiveRecursively(m_WindowKC1EndObj, false);
		AppUtil.ForceSetActiveRecursively(m_WindowAccountChangeObj, true);
		m_WindowAccountChange.Open();
	}

	/// <summary>
	/// Fades to black and loads next_scene after 0.2 seconds. Input is locked here and never
	/// unlocked, so no taps reach this screen while it unloads.
	/// </summary>
	private IEnumerator WaitFadeOut(string next_scene){
		if(m_uiManager){
			m_uiManager.LockInput();
		}
		
		FadeManager.BlackOut(0.2f);
		
		yield return new WaitForSeconds(0.2f);
		
		SceneManager.LoadLevel(next_scene);
	}

	/// <summary>
	/// Parses the edit response. A non-zero res_code sets ERROR. Otherwise the current state
	/// chooses the action: ST_REQ_WAIT copies the stored address into the email field, and
	/// KC1_REQ_WAIT opens the end window if an address is already linked or the KC1 input window if
	/// it is empty. Any other state only stops the indicator.
	/// </summary>
	private CIResponse Delegate_OTHER_ACCOUNT_EDIT(ServerWebRequest req)
	{
		m_StSeqResp_OTHER_ACCOUNT_EDIT = new StSeqResponse_OTHER_ACCOUNT_EDIT();
		StartSequenceReq.Parse_OTHER_ACCOUNT_EDIT(req.stReturn, m_StSeqResp_OTHER_ACCOUNT_EDIT);

		if (m_StSeqResp_OTHER_ACCOUNT_EDIT.res_code != 0)
		{
			m_state = ACCOUNT_CHANGE_STATE.ERROR;
		}
		else{
			if(m_state == ACCOUNT_CHANGE_STATE.ST_REQ_WAIT){
				m_state = ACCOUNT_CHANGE_STATE.INPUT_WAIT;
				m_TextFieldEmail.Text = m_StSeqResp_OTHER_ACCOUNT_EDIT.m_data.other_account;
			}
			else if(m_state == ACCOUNT_CHANGE_STATE.KC1_REQ_WAIT){
				if(m_StSeqResp_OTHER_ACCOUNT_EDIT.m_data.other_account != String.Empty){
					m_WindowAccountChange.Close();
					AppUtil.ForceSetActiveRecursively(m_WindowAccountChangeObj, false);
					AppUtil.ForceSetActiveRecursively(m_WindowKC1EndObj, true);
					m_WindowKC1End.Open();
					m_TextEmailEnd.Text = m_StSeqResp_OTHER_ACCOUNT_EDIT.m_data.other_account;
					m_state = ACCOUNT_CHANGE_STATE.INPUT_WAIT;
				}
				else{
					m_WindowAccountChange.Close();
					AppUtil.ForceSetActiveRecursively(m_WindowAccountChangeObj, false);
					AppUtil.ForceSetActiveRecursively(m_WindowKC1Obj, true);
					// State stays KC1_REQ_WAIT here; TapKC1CheckOK later moves it on.
					m_WindowKC1.Open();
				}
			}
		}
		
		// Runs on every path, including errors, so the indicator started by the request is always
		// stopped.
		IndicatorView.Stop();
		return m_StSeqResp_OTHER_ACCOUNT_EDIT;
	}

	/// <summary>
	/// Parses the update response. On success, REQ_WAIT (the email path) moves to OK_WAIT and swaps
	/// the confirmation window for the check window. Any other state is treated as the device-link
	/// path: the KC1 email is shown as the linked address and the result window opens.
	/// </summary>
	private CIResponse Delegate_OTHER_ACCOUNT_UPDATE(ServerWebRequest req)
	{
		m_StSeqResp_OTHER_ACCOUNT_UPDATE = new StSeqResponse_OTHER_ACCOUNT_UPDATE();
		StartSequenceReq.Parse_OTHER_ACCOUNT_UPDATE(req.stReturn, m_StSeqResp_OTHER_ACCOUNT_UPDATE);

		if (m_StSeqResp_OTHER_ACCOUNT_UPDATE.res_code != 0)
		{
			m_state = ACCOUNT_CHANGE_STATE.ERROR;
		}
		else{
			if(m_state == ACCOUNT_CHANGE_STATE.REQ_WAIT){
				m_state = ACCOUNT_CHANGE_STATE.OK_WAIT;

				m_WindowConfirm.Close();
				AppUtil.ForceSetActiveRecursively(m_WindowConfirmObj, false);
				AppUtil.ForceSetActiveRecursively(m_WindowCheckObj, true);
				m_WindowCheck.Open();
			}
			else{
				m_TextEmailEnd.Text = m_TextFieldKC1Email.Text;
				m_state = ACCOUNT_CHANGE_STATE.INPUT_WAIT;

				AppUtil.ForceSetActiveRecursively(m_WindowKC1CheckOKObj, true);
				m_WindowKC1CheckOK.Open();
			}
		}
		
		IndicatorView.Stop();
		return m_StSeqResp_OTHER_ACCOUNT_UPDATE;
	}

	/// <summary>
	/// iPhone and Android toggles are mutually exclusive: each tap selects one and clears the
	/// other, and Update reacts to the new device type on the next frame.
	/// </summary>
	void TapIphone()
	{
		m_kc1_device_type = KC1_DEVICE_TYPE.IPHONE;
		m_ButtonIphone.SetToggleState(1);
		m_ButtonAndroid.SetToggleState(0);
	}

	void TapAndroid()
	{
		m_kc1_device_type = KC1_DEVICE_TYPE.ANDROID;
		m_ButtonIphone.SetToggleState(0);
		m_ButtonAndroid.SetToggleState(1);
	}

}
