/*
 * Runs a password-change form. Start fills the email and current-password fields from saved user
 * prefs, and Update keeps the confirm button enabled only while all four fields have text.
 * TapEntry checks the input and opens a confirmation window, and that window's OK handler sends
 * the change request and sets m_state to REQ_WAIT. Delegate_PASSWORD_CHANGE parses the server
 * reply and writes the new credentials back to user prefs on success. Entering and leaving the
 * scene both use a 0.2-second black fade with input locked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PasswordChangeApplicationScript : MonoBehaviour {

	public UIManager m_uiManager;

	public GenericWindow m_EntryConfirmationWindow;
	public GenericWindow m_WarningWindow;
	public UITextField m_TextFieldEmail;
	public UITextField m_TextFieldPrePassword;
	public UITextField m_TextFieldNewPassword;
	public UITextField m_TextFieldNewPasswordConfirmation;
	public SpriteText m_TextConfirmationEmail;
	public SpriteText m_TextConfirmationPassword;

	/// <summary>
	/// Steps of the form. Update only does work in INPUT_WAIT, and the request and its callback
	/// move the state forward.
	/// </summary>
	public enum PASS_CHANGE_SEQ {
		INPUT_WAIT,											//!< 入力待ち
		REQ_WAIT,
		END,
		ERROR
	};
	public PASS_CHANGE_SEQ m_state = PASS_CHANGE_SEQ.INPUT_WAIT;

	public UIButton m_ConfirmButton;

	/// <summary>
	/// The last parsed reply. It is null until the first callback and is replaced by a new object
	/// on each one.
	/// </summary>
	protected StSeqResponse_PASSWORD_CHANGE m_StSeqResp_PASSWORD_CHANGE = null;

	/// <summary>
	/// Fades in from black over 0.2 seconds with input locked, so taps during the fade are ignored.
	/// The lock and unlock are skipped when no UIManager is assigned.
	/// </summary>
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
		// Both dialogs start closed, so the form is all that shows when the fade ends.
		m_EntryConfirmationWindow.Close();
		m_WarningWindow.Close();
		m_TextFieldEmail.Text = ServerComWork.UserPrefs.GetKCID();
		m_TextFieldPrePassword.Text = ServerComWork.UserPrefs.GetPassword();
		// The email field gets the shared KCID validator. The three password fields share the
		// password validator.
		m_TextFieldEmail.SetValidationDelegate(AppGlobal.validationDelegateKCID);
		m_TextFieldPrePassword.SetValidationDelegate(AppGlobal.validationDelegatePassword);
		m_TextFieldNewPassword.SetValidationDelegate(AppGlobal.validationDelegatePassword);
		m_TextFieldNewPasswordConfirmation.SetValidationDelegate(AppGlobal.validationDelegatePassword);
		StartCoroutine( CoStart() );
	}

	// Update is called once per frame
	void Update () {
		
		switch (m_state) {
			case PASS_CHANGE_SEQ.INPUT_WAIT:
				// Only NORMAL and DISABLED are switched; any other control state is left as it is.
				// For example, if the new-password field is cleared, a NORMAL button becomes
				// DISABLED on the next frame and turns NORMAL again once a character is typed.
				switch (m_ConfirmButton.controlState) {
					case UIButton.CONTROL_STATE.NORMAL:
						if (m_TextFieldEmail.Text.Length <= 0 ||
							m_TextFieldPrePassword.Text.Length <= 0 ||
							m_TextFieldNewPassword.Text.Length <= 0 ||
							m_TextFieldNewPasswordConfirmation.Text.Length <= 0) {
							m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
						}
						break;
					case UIButton.CONTROL_STATE.DISABLED:
						if (m_TextFieldEmail.Text.Length > 0 &&
							m_TextFieldPrePassword.Text.Length > 0 &&
							m_TextFieldNewPassword.Text.Length > 0 &&
							m_TextFieldNewPasswordConfirmation.Text.Length > 0) {
							m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
						}
						break;
					default:
						break;
				}
				break;
			case PASS_CHANGE_SEQ.REQ_WAIT:
				break;
			case PASS_CHANGE_SEQ.END:
				break;
			case PASS_CHANGE_SEQ.ERROR:
				if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK) {

				}
				break;
		}
	}

	/// <summary>
	/// First check on tap: an empty address or unequal new passwords opens the warning window with
	/// the matching message and stops. Otherwise the confirmation window is filled and opened.
	/// </summary>
	public void TapEntry() {
		if ( AccountFormatChecker.EmptyMailAddress( m_TextFieldEmail.Text ) ) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage(AccountWarningWndScript.Message.INVALID_MAILADDR);
			m_WarningWindow.Open();
			return;
		}
		if ( AccountFormatChecker.DisaccordPassword( m_TextFieldNewPassword.Text, m_TextFieldNewPasswordConfirmation.Text ) ) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage(AccountWarningWndScript.Message.DONTMATCH_PASS);
			m_WarningWindow.Open();
			return;
		}

		// Only the email and the new password are echoed; the current password is not shown.
		m_TextConfirmationEmail.Text		= m_TextFieldEmail.Text;
		m_TextConfirmationPassword.Text	= m_TextFieldNewPassword.Text;

		m_EntryConfirmationWindow.Open();
	}

	public void TapBack() {
		StartCoroutine(WaitFadeOut("AccountTop"));
	}

	/// <summary>
	/// Second check after the user confirms. The confirmation window closes first, so a warning, if
	/// any, is the only window left open. An invalid KCID format or an empty new password stops
	/// here. Otherwise the indicator starts and the request is queued.
	/// </summary>
	private void TapEntryConfirmationOkButton() {
		m_EntryConfirmationWindow.Close();
		if (AccountFormatChecker.IsInvalidKCID( m_TextFieldEmail.Text ) ) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage(AccountWarningWndScript.Message.INCORRECT_ADDRESS);
			m_WarningWindow.Open();
			return;
		}
		if ( AccountFormatChecker.EmptyPassword( m_TextFieldNewPassword.Text ) ) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage(AccountWarningWndScript.Message.INVALID_PASSWD);
			m_WarningWindow.Open();
			return ;
		}

		IndicatorView.Start();
		ServerWebAccessMain.Wakeup();

		string uuid						= ServerComWork.UserPrefs.GetUUID();
		string kcid						= m_TextFieldEmail.Text;
		string password_pre				= m_TextFieldPrePassword.Text;
		string password_new				= m_TextFieldNewPassword.Text;
		string password_new_confirmation= m_TextFieldNewPasswordConfirmation.Text;
		MLTable.Language lang			= ServerComWork.UserPrefs.GetLanguage();
		int device_type				= ServerComWork.UserPrefs.GetDeviceType();

		// The request carries the device UUID, the current password and both copies of the new
		// one. A reply goes to Delegate_PASSWORD_CHANGE, and an error goes to the shared
		// StartSequenceReq.errDelegate.
		ServerWebRequest req = StartSequenceReq.callDelegate_PASSWORD_CHANGE(uuid, kcid, password_pre, password_new, password_new_confirmation, lang, device_type, true, Delegate_PASSWORD_CHANGE, StartSequenceReq.errDelegate );
		ServerWebAccessMain.Request(req);
		// The state changes only after the request is queued, so Update stops touching the button
		// while the request is pending.
		m_state		= PASS_CHANGE_SEQ.REQ_WAIT;
	}
	private void TapEntryConfirmationCloseButton() {
		m_EntryConfirmationWindow.Close();
	}
	private void TapEntryConfirmationCancelButton() {
		m_EntryConfirmationWindow.Close();
	}

	/// <summary>
	/// Locks input, fades to black over 0.2 seconds, then loads next_scene. Input is not unlocked
	/// because the scene is replaced.
	/// </summary>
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
	CIResponse Delegate_PASSWORD_CHANGE( ServerWebRequest req ) {
		m_StSeqResp_PASSWORD_CHANGE = new StSeqResponse_PASSWORD_CHANGE();
		StartSequenceReq.Parse_PASSWORD_CHANGE(req.stReturn, m_StSeqResp_PASSWORD_CHANGE);
		// Any nonzero res_code counts as failure: the state becomes ERROR and user prefs are left
		// as they were. With zero, the text fields are read again and saved as the stored KCID and
		// password.
		if ( m_StSeqResp_PASSWORD_CHANGE.res_code != 0 ) {
			m_state				= PASS_CHANGE_SEQ.ERROR;
		} else {
			ServerComWork.UserPrefs.SetKCID( m_TextFieldEmail.Text );
			ServerComWork.UserPrefs.SetPassword( m_TextFieldNewPassword.Text );
			ServerComWork.UserPrefs.Save();
		}
		// The indicator is stopped on both paths, matching IndicatorView.Start in
		// TapEntryConfirmationOkButton.
		IndicatorView.Stop();
		return m_StSeqResp_PASSWORD_CHANGE;
	}
}
