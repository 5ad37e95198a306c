/*
 * Runs the account top screen. Start fills the ID and password fields from stored prefs, attaches
 * their validators and fades in. Each tap handler fades out and loads another scene. Some handlers
 * first set an AppGlobal flag that tells the next scene it was entered from options.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AccountTopApplicationScript : MonoBehaviour
{
	public UIManager m_uiManager = null;
	public UITextField m_TextFieldEmail;
	public UITextField m_TextFieldPassword;
	public GameObject[] m_ASinUnActiceObjects;
	public UIButton m_BtnMailAdress;

	public UIButton m_BtnReissuePassword;
	
	/// <summary>
	/// 開始処理
	/// </summary>
	private IEnumerator CoStart()
	{
		// Stops the loading indicator first, then locks input for the 0.2 s fade-in.
		IndicatorView.Stop();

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

	/// <summary>
	/// 開始時に呼ばれる
	/// </summary>
	private void Start()
	{
		m_TextFieldEmail.Text = ServerComWork.UserPrefs.GetKCID();
		m_TextFieldEmail.SetValidationDelegate(AppGlobal.validationDelegateKCID);
		m_TextFieldPassword.SetValidationDelegate(AppGlobal.validationDelegatePassword);

		
		m_TextFieldPassword.Text = ServerComWork.UserPrefs.GetPassword();

		// コルーチン開始
		StartCoroutine(CoStart());
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
	}

	public void TapInitialRegist()
	{
		// The entry flag must be set before the scene load so KCIDEntry can tell it was reached
		// from options.
		AppGlobal.m_kcid_entry_in = AppGlobal.KCID_ENTRY_IN.OPTION;
		StartCoroutine(WaitFadeOut("KCIDEntry"));
	}

	public void TapPasswordChange()
	{
		StartCoroutine(WaitFadeOut("PasswordChange"));
	}


	public void TapPasswordIssue()
	{
		AppGlobal.PasswordReissueIn = AppGlobal.PASSWORD_REISSUE_IN.OPTION;
		StartCoroutine(WaitFadeOut("PasswordReissue"));
	}

	public void TapAccountChange()
	{
		StartCoroutine(WaitFadeOut("AccountChange"));
	}

	public void TapWorldSelect()
	{
		// Writes the field contents back to prefs before leaving, so world select uses the ID and
		// password as edited here.
		ServerComWork.UserPrefs.SetKCID(m_TextFieldEmail.Text);
		ServerComWork.UserPrefs.SetPassword(m_TextFieldPassword.Text);
		AppGlobal.worldSelectOrigin = AppGlobal.WorldSelectOrigin.OPTION;
		StartCoroutine(WaitFadeOut("WorldSelect"));
	}
	
	public void TapFacebook()
	{
	}
	
	public void TapBack()
	{
		StartCoroutine(WaitFadeOut("Option"));
	}

	/// <summary>
	/// Input stays locked once the fade starts, and loading the scene ends this screen.
	/// </summary>
	private IEnumerator WaitFadeOut(string next_scene)
	{
		if (m_uiManager) {
			m_uiManager.LockInput();
		}

		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		
		SceneManager.LoadLevel(next_scene);
	}
}
