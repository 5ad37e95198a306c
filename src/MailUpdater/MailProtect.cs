/*
 * Request object that changes mail protection in one mailbox. It carries one list of ids to
 * protect, one list to unprotect, and an auction value. requestDelegate passes them to
 * SimMailUpdater.MailProtect.CallDelegate in constructor order, with the protect list before the
 * unprotect list.
 */
using System;
using System.Collections.Generic;

namespace MailUpdater
{
	/// <summary>
	/// メールプロテクト
	/// </summary>
	public class MailProtect : Base
	{
		private int			m_MailBoxId;
		private List<int>	m_ProtectMailIdList;
		private List<int>	m_UnprotectMailIdList;
		private int			m_Auction;
		
		/// <summary>
		/// 継承メソッド
		/// </summary>
		public MailProtect(
			ServerWebRequest.ErrorDelegate errorDelegate,
			Action<Dictionary<string,object>> successAction,
			Action<Dictionary<string,object>> failureAction,
			int mailBoxId,
			List<int> protectMailIdList,
			List<int> unprotectMailIdList,
			int auction)
			: base("MailProtect","mail_protect",errorDelegate,successAction,failureAction)
		{
			// Both lists are held by reference, not copied, and every field is set before setup()
			// is called.
			m_MailBoxId				= mailBoxId;
			m_ProtectMailIdList		= protectMailIdList;
			m_UnprotectMailIdList	= unprotectMailIdList;
			m_Auction				= auction;
			setup();
		}
		
		/// <summary>
		/// サーバー要求
		/// </summary>
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimMailUpdater.MailProtect.CallDelegate(
				true,
				responseDelegate,
				errorDelegate,
				m_MailBoxId,
				m_ProtectMailIdList,
				m_UnprotectMailIdList,
				m_Auction);
		}
	}
}
