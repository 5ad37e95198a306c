/*
 * Result window that shows a localized message by enum key and can insert an email address into
 * it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AccountResultWndScript : MonoBehaviour
{
	public GenericWindow m_ResultWindow;
	public SpriteText	 m_TextResultMessage;

	public enum Message{
		SEND_MAIL = 0,
	}

	private static Dictionary<Message, ushort> m_Messages = new Dictionary<Message, ushort>(){
		{Message.SEND_MAIL, 1399},
	};

	public void TapOk()
	{
		m_ResultWindow.Close();
	}

	/// <summary>
	/// The address fills both a {0} slot through String.Format and any "[mailaddress]" placeholder,
	/// so either form of template works. A message missing from m_Messages throws
	/// KeyNotFoundException.
	/// </summary>
	public void SetResultMessage( Message message, string mail_address = "" )
	{
		string msg = MLTable.GetString( m_Messages[message] );
		msg = String.Format ( msg, mail_address );
		msg = msg.Replace( "[mailaddress]", mail_address );
		m_TextResultMessage.Text = msg;
	}
}
