/*
 * Runs the new-address and new-password entry step of an account change. All three windows are
 * closed at start. TapConfirmation compares each field with its confirmation copy before showing
 * an entry summary. The confirmation window's OK button then checks the address format and
 * password emptiness, and opens a result window naming the address. No server request or scene
 * change happens on success here; only TapBack leaves, to AccountChangeEMail.
 */
using UnityEngine;
using System.Collections;

public class AccountChangeInputApplicationScript : MonoBehaviour
{
	public UIManager m_uiManager;

	public GenericWindow m_EntryConfirmationWindow;
	public GenericWindow m_WarningWindow;
	public GenericWindow m_ResultWindow;

	public UITextField m_TextFieldEmail;
	public UITextField m_TextFieldEmailConfirmation;
	public UITextField m_TextFieldNewPassword;
	public UITextField m_TextFieldNewPasswordConfirmation;
	
	public SpriteText m_TextConfirmationEmail;
	public SpriteText m_TextConfirmationPassword;
	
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
	
	// Use this for initialization
	void Start ()
	{
		m_EntryConfirmationWindow.Close();
		m_WarningWindow.Close();
		m_ResultWindow.Close();
		StartCoroutine(CoStart());
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Checks for an empty address, then a mismatch of the two address fields, then a mismatch of
	/// the two password fields, and stops at the first failure. The address format and an empty
	/// password are checked later, after the user confirms.
	/// </summary>
	public void TapConfirmation()
	{
		if ( AccountFormatChecker.EmptyMailAddress( m_TextFieldEmail.Text ) ) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage( AccountWarningWndScript.Message.INVALID_MAILADDR );
			m_WarningWindow.Open();
			return;
		}

		if ( AccountFormatChecker.DisaccordMailAddress( m_TextFieldEmail.Text, m_TextFieldEmailConfirmation.Text ) ) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage( AccountWarningWndScript.Message.DONTMATCH_ADDRESS );
			m_WarningWindow.Open();
			return;
		}

		if ( AccountFormatChecker.DisaccordPassword( m_TextFieldNewPassword.Text, m_TextFieldNewPasswordConfirmation.Text ) ) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage( AccountWarningWndScript.Message.DONTMATCH_PASS );
			m_WarningWindow.Open();
			return;
		}

		m_TextConfirmationEmail.Text = m_TextFieldEmail.Text;
		m_TextConfirmationPassword.Text = m_TextFieldNewPassword.Text;

		m_EntryConfirmationWindow.Open();
	}

	public void TapBack()
	{
		StartCoroutine(WaitFadeOut("AccountChangeEMail"));
	}

	/// <summary>
	/// Closes the confirmation window first, so any warning or result window opens alone. An
	/// address that fails IsInvalidKCID, or an empty new password, stops here with a warning.
	/// </summary>
	private void TapEntryConfirmationOkButton()
	{
		m_EntryConfirmationWindow.Close();

		if ( AccountFormatChecker.IsInvalidKCID( m_TextFieldEmail.Text ) ) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage( AccountWarningWndScript.Message.INCORRECT_ADDRESS );
			m_WarningWindow.Open();
			return;
		}

		if ( AccountFormatChecker.EmptyPassword( m_TextFieldNewPassword.Text ) ) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage( AccountWarningWndScript.Message.INVALID_PASSWD );
			m_WarningWindow.Open();
			return;
		}

		m_ResultWindow.GetComponentInChildren<AccountResultWndScript>().SetResultMessage( AccountResultWndScript.Message.SEND_MAIL, m_TextFieldEmail.Text );
		m_ResultWindow.Open();
	}

	/// <summary>
	/// Close and Cancel both simply dismiss the confirmation window without further checks.
	/// </summary>
	private void TapEntryConfirmationCloseButton()
	{
		m_EntryConfirmationWindow.Close();
	}
	
	private void TapEntryConfirmationCancelButton()
	{
		m_EntryConfirmationWindow.Close();
	}

	private IEnumerator WaitFadeOut(string next_scene){
		if(m_uiManager){
			m_uiManager.LockInput();
		}
		
		FadeManager.BlackOut(0.2f);
		
		yield return new WaitForSeconds(0.2f);
		
		SceneManager.LoadLevel(next_scene);
	}
}
