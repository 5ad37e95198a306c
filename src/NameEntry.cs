/*
 * Lets the player enter a mail-style ID and a password, confirm them in a popup, save them to
 * ServerComWork.UserPrefs, and then fade to the next scene. Start fills both fields from the saved
 * prefs and leaves the confirm button disabled. Typing in the mail field turns that button on or
 * off, and both fields strip characters that are not allowed. The popup's OK button stores the
 * values, calls CreateHeader, and starts the fade coroutine, which loads m_NextScene.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Schema;
using System.Xml.Serialization;

public class NameEntry : MonoBehaviour
{
	// Local serializable fields
	public string m_NextScene;
	public UITextField m_TextFieldMail;
	public UITextField m_TextFieldPwd;
	public UIButton m_ConfirmButton;
	public GenericWindow m_ConfirmWindow;
	public Camera m_camera;

	bool m_first_play;

	/// <summary>
	/// Handles Start.
	/// </summary>
	void Start()
	{
		FadeManager.SetBlack();
		FadeManager.BlackIn(0.2f);

		m_camera.orthographicSize = AppGlobal.GetStandardOrthographicSize();

		// The button starts disabled. valueChangedDelegate is registered only on the mail field,
		// and it enables the button once that field holds text.
		m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);

		m_TextFieldMail.type = TouchScreenKeyboardType.EmailAddress;
		m_TextFieldPwd.type = TouchScreenKeyboardType.ASCIICapable;

		m_TextFieldMail.SetValidationDelegate(validationDelegate);
		m_TextFieldMail.SetValueChangedDelegate(valueChangedDelegate);
		m_TextFieldPwd.SetValidationDelegate(validationDelegate);

		m_TextFieldMail.Text = ServerComWork.UserPrefs.GetKCID();
		m_TextFieldPwd.Text = ServerComWork.UserPrefs.GetPassword();
		m_ConfirmWindow.Close();

		if (m_first_play)
		{
			m_NextScene = "WorldSelect";
		}
	}

	/// <summary>
	/// Handles Value Changed.
	/// </summary>
	protected void valueChangedDelegate(IUIObject obj)
	{
		UITextField field = obj as UITextField;

		// Only the DISABLED and NORMAL states are switched, and any other button state is left as
		// it is. For example, typing "a" into an empty field moves DISABLED to NORMAL, and
		// deleting it moves the button back.
		switch (m_ConfirmButton.controlState)
		{
		case UIButton.CONTROL_STATE.DISABLED:
			if (field.Text.Length > 0) {
				m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			break;
		case UIButton.CONTROL_STATE.NORMAL:
			if (field.Text.Length <= 0) {
				m_ConfirmButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
			break;
		}
	}

	/// <summary>
	/// Handles Update.
	/// </summary>
	void Update()
	{
	}

	void PushConfirmButton ()
	{
		m_ConfirmWindow.SetText (new Vector2 (m_ConfirmWindow.Size.x*0.5f, 96), m_TextFieldMail.Text+"\n"+m_TextFieldPwd.Text+"\nでよろしいですか？", new Color32 (255,255,255,255), FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, 20 );
		m_ConfirmWindow.Open ();
	}

	void PushConfirmOkButton()
	{
		ServerComWork.UserPrefs.SetKCID(m_TextFieldMail.Text);
		ServerComWork.UserPrefs.SetPassword(m_TextFieldPwd.Text);
		ServerComWork.CreateHeader ();

		StartCoroutine (WaitFadeOut (m_NextScene));
	}

	void PushConfirmCancelButton()
	{
		m_ConfirmWindow.Close();
	}

	public void ClearPrefs()
	{
		ServerComWork.UserPrefs.Clear ();
		m_TextFieldMail.Text = ServerComWork.UserPrefs.GetKCID();
		m_TextFieldPwd.Text = ServerComWork.UserPrefs.GetPassword();
	}

	IEnumerator WaitFadeOut (string next_scene)
	{
		FadeManager.BlackOut(0.2f);
		// Waits the same 0.2 s as the black fade, so the scene loads once the fade has run.
		yield return new WaitForSeconds(0.2f);

		SceneManager.LoadLevel(next_scene);
	}

	// ---- UITextField validationDelget
	protected bool isValidChar( char c )
	{
		// Keep only upper and lowercase A-Z, 0-9, underscore, hyphen, period, at sign.
		return ( 'a' <= c && c <= 'z' ) ||
			( 'A' <= c && c <= 'Z' ) ||
			( '0' <= c && c <= '9' ) ||
			( c == '_' || c == '-' || c == '.' || c == '@');
	}

	protected string validationDelegate( UITextField fld, string text, ref int insertionPoint )
	{
		string val = text;
		// i advances only when the character is kept, because Remove shifts the rest of the string
		// left into index i. With this, "a b!c" becomes "abc".
		for (int i = 0; i < val.Length; )
		{
			if ( !isValidChar(val[i]) )
				val = val.Remove(i,1);
			else
				++i;
		}

		return val;
	}
}
