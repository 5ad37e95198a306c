/*
 * Request object for opening mails. The mailbox id, the mail id list and the auction value are
 * stored and setup is called. requestDelegate passes them in that order, with the delegates, to
 * SimMailUpdater.MailOpen.CallDelegate.
 */
using System;
using System.Collections.Generic;

namespace MailUpdater
{
	/// <summary>
	/// メール開封
	/// </summary>
	public class MailOpen : Base
	{
		private int			m_MailBoxId;
		private List<int>	m_OpenMailIdList;
		private int			m_Auction;
		
		/// <summary>
		/// 継承メソッド
		/// </summary>
		public MailOpen(
			ServerWebRequest.ErrorDelegate errorDelegate,
			Action<Dictionary<string,object>> successAction,
			Action<Dictionary<string,object>> failureAction,
			int mailBoxId,
			List<int> openMailIdList,
			int auction)
			: base("MailOpen","mail_open",errorDelegate,successAction,failureAction)
		{
			// The list is held by reference, not copied, and all fields are set before setup()
			// runs.
			m_MailBoxId			= mailBoxId;
			m_OpenMailIdList	= openMailIdList;
			m_Auction			= auction;
			setup();
		}

		/// <summary>
		/// サーバー要求
		/// </summary>
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimMailUpdater.MailOpen.CallDelegate(
				true,
				responseDelegate,
				errorDelegate,
				m_MailBoxId,
				m_OpenMailIdList,
				m_Auction);
		}
	}
}
