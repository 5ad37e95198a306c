/*
 * Fills one row of a mail list from a MailParser.Mail record and opens the full message when the
 * row is tapped. Initialize must run first, because every other member reads the stored record. It
 * picks the address to show, renders the address and subject into sprites, and sets the date. The
 * state icon comes from the record's open, reply and protect flags. TapItem holds the shared
 * MailBoxScript lock across a server request and the window it opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class MailListItemScript : MonoBehaviour
{
	public UIStateToggleBtn m_CheckBox;

	public PackedSprite m_StateIcon;

	public SimpleSprite m_AddressTextSprite;

	public SimpleSprite m_SubjectTextSprite;

	public SpriteText m_DateText;

	private MailBoxScript m_MailBox;

	private List<string> m_AddressList;

	private int m_MailBoxId;

	private MailParser.Mail m_Mail;

	private bool m_From;

	private string m_Address = string.Empty;

	public void Initialize(MailBoxScript mailBox, List<string> addressList, int mailBoxId, MailParser.Mail mail, SharedSystemFont3Script sharedSystemFont, TextWriterScript textWriter)
	{
		m_MailBox = mailBox;
		m_AddressList = addressList;
		m_MailBoxId = mailBoxId;
		m_Mail = mail;
		updateStateIcon();
		// The sender is preferred, then the recipient, then a table string. m_From records whether
		// the sender was used, and TapItem later passes it to OpenWindow as the boolean argument.
		if (m_Mail.from != string.Empty)
		{
			m_Address = m_Mail.from;
			m_From = true;
		}
		else
		{
			if (m_Mail.to != string.Empty)
			{
				m_Address = m_Mail.to;
			}
			else
			{
				m_Address = MLTable.GetString(1921);
			}
			m_From = false;
		}
		string subject = HTMLUtility.RestoreHTMLSPCharacter(m_Mail.subject);
		MailCreateSystemFontObject.Setup(m_AddressTextSprite.gameObject, 256f, 32f, m_Address, sharedSystemFont, textWriter, (GameObject go) => go.GetComponent<SimpleSprite>());
		MailCreateSystemFontObject.Setup(m_SubjectTextSprite.gameObject, 512f, 32f, subject, sharedSystemFont, textWriter, (GameObject go) => go.GetComponent<SimpleSprite>());
		m_DateText.Text = m_Mail.timestamp;
	}

	private void updateStateIcon()
	{
		// There are six icon patterns. An unopened mail gives 0, or 1 if protected. An opened mail
		// without a reply gives 2 or 3, and an opened and replied mail gives 4 or 5. For example,
		// open 1, reply 1 and protect 0 gives 4. A reply flag on an unopened mail is ignored.
		int pattern = 0;
		if (m_Mail.open_flg != 0)
		{
			if (m_Mail.reply_flg != 0)
			{
				if (m_Mail.protect_flg != 0)
				{
					pattern = 5;
				}
				else
				{
					pattern = 4;
				}
			}
			else if (m_Mail.protect_flg != 0)
			{
				pattern = 3;
			}
			else
			{
				pattern = 2;
			}
		}
		else if (m_Mail.protect_flg != 0)
		{
			pattern = 1;
		}
		else
		{
			pattern = 0;
		}
		SpriteUtility.SetPattern(m_StateIcon, pattern);
	}

	public int GetMailId()
	{
		return m_Mail.mail_id;
	}

	public string GetAddress()
	{
		return m_Address;
	}

	public bool IsProtect()
	{
		return m_Mail.protect_flg != 0;
	}

	public bool IsCheckBoxOn()
	{
		// The toggle counts as on when its current state index equals the index of its state named
		// "ON".
		return m_CheckBox.StateNum == m_CheckBox.GetStateIndex("ON");
	}

	private void TapItem()
	{
		// The lock stops a second tap from starting another request while one is pending or a
		// message window is open. The error callback and the request's third callback both unlock;
		// on success the lock is held until closeAction runs.
		if (m_MailBox.IsLock())
		{
			return;
		}
		m_MailBox.Lock();
		ServerWebRequest.ErrorDelegate errorAction = delegate
		{
			m_MailBox.Unlock();
		};
		Action<Dictionary<string, object>> successAction = delegate(Dictionary<string, object> dict)
		{
			MailParser.MailMessage mailMessage = new MailParser.MailMessage(dict);
			Object @object = ResourceManager.Load("SIM/Mail/MailShowWindowPrefab");
			GameObject gameObject = Object.Instantiate(@object) as GameObject;
			SceneManager.AppendSceneRoot(gameObject);
			MailShowWindowScript component = gameObject.GetComponent<MailShowWindowScript>();
			Action closeAction = delegate
			{
				// Undoes the -1000 z shift applied before the window opens, so the two moves must
				// stay paired.
				m_MailBox.transform.Translate(0f, 0f, 1000f);
				m_MailBox.Unlock();
			};
			m_MailBox.transform.Translate(0f, 0f, -1000f);
			if (m_From)
			{
				component.OpenWindow(m_MailBoxId, m_Mail.mail_id, m_AddressList, true, mailMessage.from, mailMessage.to_list, mailMessage.cc_list, mailMessage.bcc_list, mailMessage.subject, mailMessage.body, closeAction);
			}
			else
			{
				component.OpenWindow(m_MailBoxId, m_Mail.mail_id, m_AddressList, false, mailMessage.from, mailMessage.to_list, mailMessage.cc_list, mailMessage.bcc_list, mailMessage.subject, mailMessage.body, closeAction);
			}
			// The opened flag is set only on the local record, so the icon switches to an opened
			// pattern without another request.
			m_Mail.open_flg = 1;
			updateStateIcon();
		};
		new MailUpdater.MailShowMessage(errorAction, successAction, delegate(Dictionary<string, object> dict)
		{
			m_MailBox.Unlock();
		}, m_MailBoxId, m_Mail.mail_id);
	}
}
