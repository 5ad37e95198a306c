/*
 * Keeps a text log in a scroll area on the right of the screen. The Input button opens the
 * keyboard, and its close callback appends each entered string plus a newline to the log. A
 * coroutine waits until the keyboard is done or inactive, then closes it.
 */
using UnityEngine;
using System.Collections;

public class ActUIChatTestApplication : MonoBehaviour
{
	public SimpleKeyboard m_keyboard;

	private Vector2 m_vScrollPos;
	private string m_CommentText;

	void OnGUI()
	{
		// The area is 480 pixels wide, or the screen width minus 100 if that is narrower: a
		// 400-pixel screen gives 300.
		float width = Mathf.Min((int)480, Screen.width - 100);
		Rect tScrollRect = new Rect(Screen.width - width, 20, (int)width, Screen.height - 40);
		GUILayout.BeginArea(tScrollRect);
		m_vScrollPos = GUILayout.BeginScrollView(m_vScrollPos, GUILayout.Width((int)width), GUILayout.Height(Screen.height - 40));
		GUILayout.Label(m_CommentText);
		if (GUILayout.Button("Input"))
		{
			TapButton();
		}
		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}

	void Start ()
	{
		m_CommentText = "text\n";
	}
	
	void Update ()
	{
	}

	void TapButton()
	{
		m_keyboard.Open( true, keyboardCloseAction );
		StartCoroutine( "FinishKeyboard");
	}

	IEnumerator FinishKeyboard()
	{
		while (!m_keyboard.IsDone() && m_keyboard.IsActive())
		{
			yield return null;
		}
		string keyboardText = m_keyboard.GetText();
		m_keyboard.Close();
		yield break;
	}
	
	void keyboardCloseAction( string str )
	{
		m_CommentText += str;
		m_CommentText += "\n";
	}
}
