/*
 * Shows one notice toggle backed by the stored UsefulNotice value. A tap flips that value and
 * relabels the button from the toggle's state, and back fades to Option.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConvenientApplicationScript : MonoBehaviour
{
	public UIManager m_uiManager = null;
	public UIStateToggleBtn m_ConvenientNoticeToggleButton;

	/// <summary>
	/// 開始処理
	/// </summary>
	private IEnumerator CoStart()
	{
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
		// The toggle state is the stored value XORed with 1. A stored 1 gives state 0 and the
		// BUTTON_INFO label, and a stored 0 gives state 1 and BUTTON_NO_INFO.
		m_ConvenientNoticeToggleButton.SetToggleState(ServerComWork.UserPrefs.GetUsefulNotice() ^ 1);
		SetNoticeText(m_ConvenientNoticeToggleButton);

		// コルーチン開始
		StartCoroutine(CoStart());
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{

	}

	//通知の切り替え
	public void TapNotice()
	{
		// XOR with 1 flips the stored value between 0 and 1. The label is then read from the
		// toggle's own current StateNum, not from the pref.
		ServerComWork.UserPrefs.SetUsefulNotice(ServerComWork.UserPrefs.GetUsefulNotice() ^ 1);
		SetNoticeText(m_ConvenientNoticeToggleButton);
	}
	

	public void TapBack()
	{
		StartCoroutine(WaitFadeOut("Option"));
	}

	public void SetNoticeText(UIStateToggleBtn toggle_btn)
	{
		toggle_btn.GetComponentInChildren<SpriteText>().Text = GetNoticeText(toggle_btn.StateNum);
	}

	public string GetNoticeText(int state_num)
	{
		string ret;
		if (state_num == 0) {
			ret = "BUTTON_INFO";
		} else {
			ret = "BUTTON_NO_INFO";
		}
		return ret;
	}

	public string GetNoticeTextID(int state_num)
	{
		string ret;
		if (state_num == 0) {
			ret = "BUTTON_INFO";
		} else {
			ret = "BUTTON_NO_INFO";
		}
		return ret;
	}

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
