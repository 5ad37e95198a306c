/*
 * Runs a password-reissue form that takes an ID, prefilled from user prefs, and an email address.
 * Update enables the confirm button only while both fields have text. TapConfirmation shows the
 * typed address inside a localized message and opens the confirmation window. The window's OK
 * handler sends the reissue request and sets REQ_WAIT. A successful reply sets OK_WAIT and shows a
 * check window that TapCheckOK hides, and TapBack picks the return scene from
 * AppGlobal.PasswordReissueIn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PasswordReissueApplicationScript : MonoBehaviour {

	public UIManager m_uiManager;

	public GenericWindow m_EntryConfirmationWindow;
	public GenericWindow m_WarningWindow;
	public GenericWindow m_CheckWindow;
	/// <summary>
	/// The check window's GameObject is switched off in Start and on again only when a reply
	/// succeeds.
	/// </summary>
	public GameObject m_CheckWindowObj;
	public UITextField m_TextFieldKcid;
	public UITextField m_TextFieldEmail;

	public enum PASS_REISSUE_STATE {
		INPUT_WAIT,
		REQ_WAIT,
		/// <summary>
		/// OK_WAIT is set once the server accepts the request and the check window is showing.
		/// </summary>
		OK_WAIT,
		END,
		ERROR
	};
	public PASS_REISSUE_STATE m_state = PASS_REISSUE_STATE.INPUT_WAIT;

	protected StSeqResponse_PASSWORD_REISSUE m_StSeqResp_PASSWORD_REISSUE = null;

	public SystemText_ActiveScript m_TextConfirmationConfirm;
	public SystemText_ActiveScript m_TextConfirmationKcid;
	public SystemText_ActiveScript m_TextConfirmationEmail;

	public UIButton m_ConfirmButton;

	private IEnumerator CoStart() {
		if (m_uiManager) {
			m_uiManager.LockInput();
		}
		FadeManager.SetBlack();
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		if (m_uiManager) {
			m_uiManager.UnlockInput();
		}
	}

	// Use this for initialization
	void Start () {
		m_TextFieldKcid.Text = ServerComWork.UserPrefs.GetKCID();
		// The email always starts blank, unlike the ID, which comes from user prefs.
		m_TextFieldEmail.Text = string.Empty;
		m_EntryConfirmationWindow.Close();
		m_WarningWindow.Close();
		m_CheckWindowObj.SetActive(false);
		StartCoroutine( CoStart() );
		m_TextFieldKcid.SetValidationDelegate(AppGlobal.validationDelegateKCID);
		m_TextFieldEmail.SetValidationDelegate(AppGlobal.validationDelegateMail);
	}

	// Update is called once per frame
	void Update () {
		
		switch (m_state) {
			case PASS_REISSUE_STATE.INPUT_WAIT:
				// Same button rule as the change form, applied to the two fields. Other control
				// states are left as they are.
				switch (m_ConfirmButton.controlState) {
					case UIButton.CONTROL_STATE.NORMAL:
						if (m_TextFieldKcid.Text.Length <= 0 ||
						    m_TextFieldEmail.Text.Length <= 0) {
							m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
						}
						break;
					case UIButton.CONTROL_STATE.DISABLED:
						if (m_TextFieldKcid.Text.Length > 0 &&
						    m_TextFieldEmail.Text.Length > 0) {
							m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
						}
						break;
					default:
						break;
				}
				break;
			case PASS_REISSUE_STATE.REQ_WAIT:
				break;
			case PASS_REISSUE_STATE.OK_WAIT:
				break;
			case PASS_REISSUE_STATE.END:
				break;
			case PASS_REISSUE_STATE.ERROR:
				if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK) {

				}
				break;
		}
	}
	
	public void TapConfirmation() {

		// The two confirmation texts are active only while the window is open. All three ways of
		// closing it switch them off again.
		m_TextConfirmationConfirm.gameObject.SetActive(true);
		m_TextConfirmationEmail.gameObject.SetActive(true);

		// Takes text 301 from MLTable and replaces the [MAIL_ADDRESS_01] token with the typed
		// address. Text without that token is shown unchanged.
		string email = string.Format(MLTable.GetString(301));
		email = email.Replace("[MAIL_ADDRESS_01]", m_TextFieldEmail.Text);
		m_TextConfirmationEmail.Text = email;

		m_EntryConfirmationWindow.Open();
	}
	
	public void TapBack() {

		// When the form was reached from ID entry, it sets m_kcid_entry_in to TITLE_HAVE_ACCOUNT
		// before going back to KCIDEntry. Any other origin returns to AccountTop.
		if (AppGlobal.PasswordReissueIn == AppGlobal.PASSWORD_REISSUE_IN.KCID_ENTRY) {
			AppGlobal.m_kcid_entry_in = AppGlobal.KCID_ENTRY_IN.TITLE_HAVE_ACCOUNT;
			StartCoroutine(WaitFadeOut("KCIDEntry"));
		} else {

			StartCoroutine( WaitFadeOut("AccountTop"));
		}
		
	}
	
	/// <summary>
	/// No format checks run here; the two field values are sent as typed once the button allows the
	/// tap.
	/// </summary>
	private void TapEntryConfirmationOkButton() {

		m_EntryConfirmationWindow.Close();

		m_TextConfirmationConfirm.gameObject.SetActive(false);
		m_TextConfirmationEmail.gameObject.SetActive(false);
		
		IndicatorView.Start();
		ServerWebAccessMain.Wakeup();
		string kcid					= m_TextFieldKcid.Text;
		MLTable.Language lang		= ServerComWork.UserPrefs.GetLanguage();
		string email				= m_TextFieldEmail.Text;
		// Sends the ID, email and language. The reply goes to Delegate_PASSWORD_REISSUE, and an
		// error goes to the shared errDelegate.
		ServerWebRequest req		= StartSequenceReq.callDelegate_PASSWORD_REISSUE(kcid, email, lang, true, Delegate_PASSWORD_REISSUE, StartSequenceReq.errDelegate );
		ServerWebAccessMain.Request(req);
		m_state = PASS_REISSUE_STATE.REQ_WAIT;
	}
	
	private void TapEntryConfirmationCloseButton() {
		m_EntryConfirmationWindow.Close();
		m_TextConfirmationConfirm.gameObject.SetActive(false);
		m_TextConfirmationEmail.gameObject.SetActive(false);
	}
	
	private void TapEntryConfirmationCancelButton() {
		m_EntryConfirmationWindow.Close();
		m_TextConfirmationConfirm.gameObject.SetActive(false);
		m_TextConfirmationEmail.gameObject.SetActive(false);
	}
		
	/// <summary>
	/// Only hides the check window; m_state stays OK_WAIT.
	/// </summary>
	private void TapCheckOK() {
		m_CheckWindowObj.SetActive(false);
	}
	
	private IEnumerator WaitFadeOut( string next_scene ) {
		if (m_uiManager) {
			m_uiManager.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneManager.LoadLevel(next_scene);
	}
	
	//-------------------------
	// サーバー係
	//-------------------------
	CIResponse Delegate_PASSWORD_REISSUE( ServerWebRequest req ) {
		m_StSeqResp_PASSWORD_REISSUE = new StSeqResponse_PASSWORD_REISSUE();
		StartSequenceReq.Parse_PASSWORD_REISSUE(req.stReturn, m_StSeqResp_PASSWORD_REISSUE);
		// A nonzero res_code sets ERROR. A zero code sets OK_WAIT, reactivates the check window's
		// object that Start switched off, and then opens it. The indicator stops on both paths.
		if ( m_StSeqResp_PASSWORD_REISSUE.res_code != 0 ) {
			m_state				= PASS_REISSUE_STATE.ERROR;
		} else {
			m_state				= PASS_REISSUE_STATE.OK_WAIT;
			m_CheckWindowObj.SetActive(true);
			m_CheckWindow.Open();
		}
		IndicatorView.Stop();
		return m_StSeqResp_PASSWORD_REISSUE;
	}
}
