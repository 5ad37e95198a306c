/*
 * Warning window that maps each warning enum to a string table id and shows that localized text.
 */
using UnityEngine;
using System.Collections.Generic;

public class AccountWarningWndScript : MonoBehaviour
{
	public GenericWindow m_WarningWindow;
	public SpriteText	 m_TextWarningMessage;

	public enum Message{
		INCORRECT_ADDRESS = 0,
		INVALID_MAILADDR,
		DONTMATCH_ADDRESS,
		INVALID_PASSWD,
		DONTMATCH_PASS,
		PASSWD_TOO_SHORT,
		UNMATCH_CONFIRM_KEY,
	}

	/// <summary>
	/// INVALID_PASSWD and PASSWD_TOO_SHORT map to the same id, so both show identical text.
	/// </summary>
	private static Dictionary<Message, ushort> m_Messages = new Dictionary<Message, ushort>(){
		{Message.INCORRECT_ADDRESS,		1393},
		{Message.INVALID_MAILADDR,		1394},
		{Message.DONTMATCH_ADDRESS,		1400},
		{Message.INVALID_PASSWD,		635},
		{Message.DONTMATCH_PASS,		1401},
		{Message.PASSWD_TOO_SHORT,		635},
		{Message.UNMATCH_CONFIRM_KEY,	640},
	};

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void TapClose()
	{
		m_WarningWindow.Close();
	}

	/// <summary>
	/// Looks up the id for the message and shows its localized text; a value missing from the map
	/// throws KeyNotFoundException.
	/// </summary>
	public void SetWarningMessage( Message message )
	{
		m_TextWarningMessage.Text = MLTable.GetString( m_Messages[message] );
	}
}
