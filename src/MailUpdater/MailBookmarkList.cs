/*
 * Request object with no parameters of its own. The constructor hands its names and callbacks to
 * Base and calls setup. requestDelegate returns the request built by
 * SimMailUpdater.MailBookmarkList.CallDelegate from the response and error delegates alone.
 */
using System;
using System.Collections.Generic;

namespace MailUpdater
{
	/// <summary>
	/// メールお気に入り
	/// </summary>
	public class MailBookmarkList : Base
	{
		/// <summary>
		/// 継承メソッド
		/// </summary>
		public MailBookmarkList(ServerWebRequest.ErrorDelegate errorDelegate, Action<Dictionary<string,object>> successAction, Action<Dictionary<string,object>> failureAction)
			: base("MailBookmarkList","mail_bookmark_list",errorDelegate,successAction,failureAction)
		{
			setup();
		}

		/// <summary>
		/// サーバー要求
		/// </summary>
		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimMailUpdater.MailBookmarkList.CallDelegate(true, responseDelegate, errorDelegate);
		}
	}
}
