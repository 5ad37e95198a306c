/*
 * Wraps the platform touch-screen keyboard. Open shows it with the stored default text and type,
 * shows a busy indicator until it appears, and locks UI input. Close passes the text to an
 * optional callback, drops the keyboard and unlocks input. Update closes it automatically when
 * editing ends, but only if a callback was given.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SimpleKeyboard : MonoBehaviour
{
	#region VARIABLE
	[NonSerialized]
	public TouchScreenKeyboardType m_type;

	public string m_defaultText = string.Empty;

	private Action<string> m_closeAction;
	#endregion	// VARIABLE

	protected TouchScreenKeyboard m_keyboard;
	private bool m_multiline;
	
	public void SetDefaultText(string str)
	{
		m_defaultText = str;
	}
	
	public string GetDefaultText()
	{
		return m_defaultText;
	}
	
	public void SetType(TouchScreenKeyboardType type)
	{
		m_type = type;
	}
	
	// オープン
	public void Open()
	{
		Open(false);
	}
	public void Open(bool multiline)
	{
		Open(multiline, null);
	}
	public void Open(Action<string> closeAction)
	{
		Open(false, closeAction);
	}
	public void Open(bool multiline, Action<string> closeAction)
	{
		m_multiline = multiline;
		m_closeAction = closeAction;
		// The third argument turns autocorrection on.
		m_keyboard = TouchScreenKeyboard.Open(m_defaultText, m_type, true, m_multiline);
		StartCoroutine(ExecuteKeyboardCheck(m_keyboard));
		if (m_keyboard != null && UIManager.instance != null)
		{
			UIManager.instance.LockInput();
		}
	}

	private IEnumerator ExecuteKeyboardCheck(TouchScreenKeyboard keyboard)
	{
		IndicatorView.Start();
		// The indicator stays up for at least half a second, and then until the keyboard is
		// visible or no longer active.
		yield return new WaitForSeconds(0.5f);
		while (TouchScreenKeyboard.visible == false && keyboard.active == true){
			yield return null;
		}
		IndicatorView.Stop();
	}

	// 編集終了？
	public bool IsDone()
	{
		// This and the following accessors read m_keyboard, so they only work between Open and
		// Close.
		return m_keyboard.done;
	}
	
	// アクティブ？
	public bool IsActive()
	{
		return m_keyboard.active;
	}

	public void SetActive(bool active)
	{
		m_keyboard.active = active;
	}
	
	// 見えているか？
	public bool IsVisible()
	{
		return TouchScreenKeyboard.visible;
	}
	
	// 文字取得.
	public string GetText()
	{
		return m_keyboard.text;
	}

	// 閉じる.
	public void Close()
	{
		if (m_closeAction != null){
			m_closeAction(GetText());
			m_closeAction = null;
		}
		m_keyboard.active = false;
		m_keyboard = null;
		if (UIManager.instance != null)
		{
			UIManager.instance.UnlockInput();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_keyboard != null){
			// Without a callback the caller must call Close itself, for example once IsDone
			// returns true.
			if (m_keyboard.done == true || m_keyboard.active == false){
				if (m_closeAction != null){
					Close();
				}
			}
		}	
	}
}
