/*
 * Request object for adding entries to the address book. The constructor stores the address list
 * and type and then calls setup. requestDelegate forwards them, with the response and error
 * delegates, to SimMailUpdater.MailAddAddressBook.CallDelegate.
 */
using System;
using System.Collections.Generic;

namespace MailUpdater
{
	/// <summary>
	/// アドレス帳に登録
	/// </summary>
	public class MailAddAddressBook : Base
	{
		private List<string>	m_AddressList;
		private int				m_Type;
		
		/// <summary>
		/// 継承メソッド
		/// </summary>
		public MailAddAddressBook(
			ServerWebRequest.ErrorDelegate errorDelegate,
			Action<Dictionary<string,object>> successAction,
			Action<Dictionary<string,object>> failureAction,
			List<string> addressList,
			int type)
			: base("MailAddAddressBook","mail_add_address_book",errorDelegate,successAction,failureAction)
		{
			// The list is kept by reference, not copied, and both fields are set before setup()
			// runs.
			m_AddressList = addressList;
			m_Type = type;
			setup();
		}
		
		/// <summary>
		/// サーバー要求
		/// </summary>
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimMailUpdater.MailAddAddressBook.CallDelegate(
				true,
				responseDelegate,
				errorDelegate,
				m_AddressList,
				m_Type);
		}
	}
}
