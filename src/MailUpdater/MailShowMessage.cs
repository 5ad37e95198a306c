/*
 * Request object for one mail's message, with an optional from and to language pair.
 * requestDelegate passes the mailbox id, the mail id and both language values, in that order, to
 * SimMailUpdater.MailShowMessage.CallDelegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MailUpdater
{
	/// <summary>
	/// メールメッセージのみ更新
	/// </summary>
	public class MailShowMessage : Base
	{
		private int m_MailBoxId;
		private int m_MailId;
		/// <summary>
		/// -1 is the value used when no language conversion is requested; the shorter constructor
		/// passes it for both languages.
		/// </summary>
		private int m_LanguageFrom = -1;
		private int m_LanguageTo = -1;

		/// <summary>
		/// 継承メソッド
		/// </summary>
		public MailShowMessage(
			ServerWebRequest.ErrorDelegate errorDelegate,
			Action<Dictionary<string,object>> successAction,
			Action<Dictionary<string,object>> failureAction,
			int mailBoxId,
			int mailId,
			int languageFrom,
			int languageTo)
			: base("MailShowMessage","mail_show_message",errorDelegate,successAction,failureAction)
		{
			// All four fields are set before setup() is called.
			m_MailBoxId		= mailBoxId;
			m_MailId		= mailId;
			m_LanguageFrom	= languageFrom;
			m_LanguageTo	= languageTo;
			setup();
		}

		/// <summary>
		/// 言語変換無し版
		/// </summary>
		public MailShowMessage(ServerWebRequest.ErrorDelegate errorDelegate, Action<Dictionary<string,object>> successAction, Action<Dictionary<string,object>> failureAction, int mailBoxId, int mailId)
			: this( errorDelegate, successAction, failureAction, mailBoxId, mailId, -1, -1 )
		{
		}
		
		/// <summary>
		/// サーバー要求
		/// </summary>
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimMailUpdater.MailShowMessage.CallDelegate(true,
				responseDelegate,
				errorDelegate,
				m_MailBoxId,
				m_MailId,
				m_LanguageFrom,
				m_LanguageTo);
		}
	}
}
