/*
 * Drives the new-account entry screen: it fades in from black with input locked, checks the typed
 * email and password when Entry is tapped, shows them in a confirmation window, and runs further
 * format checks when that window's OK is pressed. Each failed check fills the shared warning
 * window through its AccountWarningWndScript and opens it. Back and have-account both fade out and
 * load the AccountTop scene.
 */
using UnityEngine;

public class AccountApplicationScript : MonoBehaviour
{
	public	UIManager		m_uiManager							= null;
	public	GenericWindow	m_EntryConfirmationWindow			= null;
	public	GenericWindow	m_WarningWindow						= null;
	public	UITextField		m_TextFieldNewEmail					= null;
	public	UITextField		m_TextFieldNewPassword				= null;
	public	UITextField		m_TextFieldNewPasswordConfirmation	= null;
	public	SpriteText		m_TextConfirmationEmail				= null;
	public	SpriteText		m_TextConfirmationPassword			= null;
	
	/// <summary>
	/// Input stays locked for the 0.2 second fade so taps cannot land mid-transition; the null
	/// checks let the screen run without a UIManager.
	/// </summary>
	private System.Collections.IEnumerator CoStart()
	{
		if (m_uiManager != null)
			m_uiManager.LockInput();
		
		FadeManager.SetBlack();
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		
		if (m_uiManager != null)
			m_uiManager.UnlockInput();
		
		yield break;
	}
	
	void Start()
	{
		// Both popups start closed so only the form is visible until a tap opens one.
		m_EntryConfirmationWindow.Close();
		m_WarningWindow.Close();
		
		StartCoroutine(CoStart());
	}
	
	public void TapHaveAccount()
	{
		StartCoroutine(WaitFadeOut("AccountTop"));
	}
	
	public void TapEntry()
	{
		// Checks run in order and stop at the first failure, so an empty address is reported even
		// when the passwords also differ.
		if (AccountFormatChecker.EmptyMailAddress(m_TextFieldNewEmail.Text)) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage(AccountWarningWndScript.Message.INVALID_MAILADDR);
			m_WarningWindow.Open();
			return ;
		}
		
		if (AccountFormatChecker.DisaccordPassword(m_TextFieldNewPassword.Text, m_TextFieldNewPasswordConfirmation.Text)) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage(AccountWarningWndScript.Message.DONTMATCH_PASS);
			m_WarningWindow.Open();
			return ;
		}
		
		m_TextConfirmationEmail.Text = m_TextFieldNewEmail.Text;
		m_TextConfirmationPassword.Text = m_TextFieldNewPassword.Text;
		m_EntryConfirmationWindow.Open();
	}
	
	public void TapBack()
	{
		StartCoroutine(WaitFadeOut("AccountTop"));
	}

	private void TapEntryConfirmationOkButton()
	{
		m_EntryConfirmationWindow.Close();
		
		// KC_IDのフォーマットチェック
		if (AccountFormatChecker.IsInvalidKCID(m_TextFieldNewEmail.Text)) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage(AccountWarningWndScript.Message.INCORRECT_ADDRESS);
			m_WarningWindow.Open();
			return ;
		}
		
		if (AccountFormatChecker.EmptyPassword(m_TextFieldNewPassword.Text)) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage(AccountWarningWndScript.Message.INVALID_PASSWD);
			m_WarningWindow.Open();
			return ;
		}
	}
	
	private void TapEntryConfirmationCloseButton()
	{
		m_EntryConfirmationWindow.Close();
	}

	private void TapEntryConfirmationCancelButton()
	{
		m_EntryConfirmationWindow.Close();
	}
	
	private System.Collections.IEnumerator WaitFadeOut(string next_scene)
	{
		if (m_uiManager != null)
			m_uiManager.LockInput();
		
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		
		SceneManager.LoadLevel(next_scene);
		
		yield break;
	}
}
