/*
 * Request object that removes addresses from the address book. The constructor stores the address
 * list and calls setup. requestDelegate passes the list, with the response and error delegates, to
 * SimMailUpdater.MailRemoveAddressBook.CallDelegate.
 */
using System;
using System.Collections.Generic;

namespace MailUpdater
{
	/// <summary>
	/// アドレス帳から削除
	/// </summary>
	public class MailRemoveAddressBook : Base
	{
		private List<string>	m_AddressList;
		
		/// <summary>
		/// 継承メソッド
		/// </summary>
		public MailRemoveAddressBook(
			ServerWebRequest.ErrorDelegate errorDelegate,
			Action<Dictionary<string,object>> successAction,
			Action<Dictionary<string,object>> failureAction,
			List<string> addressList)
			: base("MailRemoveAddressBook","mail_remove_address_book",errorDelegate,successAction,failureAction)
		{
			// The list is held by reference, not copied, and it is set before setup() runs.
			m_AddressList = addressList;
			setup();
		}
		
		/// <summary>
		/// サーバー要求
		/// </summary>
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimMailUpdater.MailRemoveAddressBook.CallDelegate(
				true,
				responseDelegate,
				errorDelegate,
				m_AddressList);
		}
	}
}
