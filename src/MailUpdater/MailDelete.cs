/*
 * Request object for deleting mails in one mailbox. It stores the mailbox id, the list of mail ids
 * and the auction value, then calls setup. requestDelegate forwards all three, in that order, to
 * SimMailUpdater.MailDelete.CallDelegate.
 */
using System;
using System.Collections.Generic;

namespace MailUpdater
{
	/// <summary>
	/// メール削除
	/// </summary>
	public class MailDelete : Base
	{
		private int			m_MailBoxId;
		private List<int>	m_DeleteMailIdList;
		private int			m_Auction;
		
		/// <summary>
		/// 継承メソッド
		/// </summary>
		public MailDelete(
			ServerWebRequest.ErrorDelegate errorDelegate,
			Action<Dictionary<string,object>> successAction,
			Action<Dictionary<string,object>> failureAction,
			int mailBoxId,
			List<int> deleteMailIdList,
			int auction)
			: base("MailDelete","mail_delete",errorDelegate,successAction,failureAction)
		{
			// Fields are assigned before setup() runs, and the id list is kept by reference, not
			// copied.
			m_MailBoxId			= mailBoxId;
			m_DeleteMailIdList	= deleteMailIdList;
			m_Auction			= auction;
			setup();
		}
		
		/// <summary>
		/// サーバー要求
		/// </summary>
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimMailUpdater.MailDelete.CallDelegate(
				true,
				responseDelegate,
				errorDelegate,
				m_MailBoxId,
				m_DeleteMailIdList,
				m_Auction);
		}
	}
}
