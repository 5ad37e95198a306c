/*
 * Lets a keyboard edit m_text, then shows it as a non-fatal error dialog with an OK button.
 */
using UnityEngine;

public class MessageTest : MonoBehaviour
{
	public string m_text;
	public SimpleKeyboard m_keyboard;

	protected void TextOk_cb(string str)
	{
		m_text = str;
	}
	protected void TextButton_cb()
	{
		m_keyboard.SetDefaultText(m_text);
		m_keyboard.Open(true, TextOk_cb);
	}
	protected void Draw_cb()
	{
		// Context is a value type here, filled field by field without new.
		ErrorDialog.Context c;
		c.fatal = false;

		c.text = ServerUtility.PrepareErrorMessage(m_text);
		
		c.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;

		// ウインドウ位置調整
		Vector2 wndOffset = ErrorDialog.GetDefaultTextPosition();
		// Places the dialog at the default text position with y lowered by 60.
		Vector2 wndOffset2 = new Vector2(wndOffset.x, wndOffset.y - 60);
		ErrorDialog.SetDialogDrawOffset(c, wndOffset2);
	}
}
