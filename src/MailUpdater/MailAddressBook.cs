/*
 * Request object with no parameters of its own. The constructor hands its two names and the
 * callbacks to Base and calls setup. requestDelegate builds the call through
 * SimMailStarter.MailAddressBook rather than SimMailUpdater, passing only the response and error
 * delegates.
 */
using System;
using System.Collections.Generic;

namespace MailUpdater
{
	/// <summary>
	/// アドレス帳
	/// </summary>
	public class MailAddressBook : Base
	{
		/// <summary>
		/// 継承メソッド
		/// </summary>
		public MailAddressBook(ServerWebRequest.ErrorDelegate errorDelegate, Action<Dictionary<string,object>> successAction, Action<Dictionary<string,object>> failureAction)
			: base("MailAddressBook","mail_address_book",errorDelegate,successAction,failureAction)
		{
			setup();
		}		

		/// <summary>
		/// サーバー要求
		/// </summary>
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimMailStarter.MailAddressBook.CallDelegate(true, responseDelegate, errorDelegate);
		}
	}
}
