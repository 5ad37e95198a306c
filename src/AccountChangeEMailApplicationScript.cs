/*
 * Runs the email and password entry step of an account change. Start hides the warning window and
 * fades in. TapOk checks the inputs in a fixed order and shows the first failing warning; if every
 * check passes, it fades out to the AccountChangeInput scene. TapBack returns to AccountChange.
 */
using UnityEngine;
using System.Collections;

public class AccountChangeEMailApplicationScript : MonoBehaviour
{
	public UIManager m_uiManager;

	public GenericWindow m_WarningWindow;

	public UITextField m_TextFieldEmail;
	public UITextField m_TextFieldPassword;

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
		m_WarningWindow.Close();
		StartCoroutine(CoStart());
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// The checks run in order (empty address, invalid address, empty password), and only the first
	/// failure is shown before returning.
	/// </summary>
	public void TapOk()
	{
		if ( AccountFormatChecker.EmptyMailAddress( m_TextFieldEmail.Text ) ) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage( AccountWarningWndScript.Message.INVALID_MAILADDR );
			m_WarningWindow.Open();
			return;
		}

		if ( AccountFormatChecker.IsInvalidKCID( m_TextFieldEmail.Text ) ) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage( AccountWarningWndScript.Message.INCORRECT_ADDRESS );
			m_WarningWindow.Open();
			return;
		}

		if ( AccountFormatChecker.EmptyPassword( m_TextFieldPassword.Text ) ) {
			m_WarningWindow.GetComponentInChildren<AccountWarningWndScript>().SetWarningMessage( AccountWarningWndScript.Message.INVALID_PASSWD );
			m_WarningWindow.Open();
			return;
		}

		StartCoroutine(WaitFadeOut("AccountChangeInput"));
	}
	
	public void TapBack()
	{
		StartCoroutine(WaitFadeOut("AccountChange"));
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
