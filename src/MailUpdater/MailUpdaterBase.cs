/*
 * Wraps each mail server call in an object that hands MailNetwork a request factory and a resource
 * key. A subclass passes its name and key to Base, stores any request fields, then calls setup()
 * last in its constructor. When MailNetwork calls RequestDelegate, the subclass's requestDelegate
 * builds the ServerWebRequest with Base's ResponseDelegate and the stored error delegate.
 * MailNetwork.ResponseDelegate then routes the reply to the success or failure action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MailUpdater
{
	public abstract class Base
	{
		string m_Name = string.Empty;
		string m_Resource = string.Empty;
		ServerWebRequest.ErrorDelegate m_ErrorDelegate;
		System.Action<Dictionary<string, object>> m_SuccessAction;
		System.Action<Dictionary<string, object>> m_FailureAction;

		public Base( string name, string resource, ServerWebRequest.ErrorDelegate errorDelegate, System.Action<Dictionary<string, object>> successAction, System.Action<Dictionary<string, object>> failureAction )
		{
			m_Name = name;
			m_Resource = resource;
			m_ErrorDelegate = errorDelegate;
			m_SuccessAction = successAction;
			m_FailureAction = failureAction;
			
			if( m_Name == string.Empty )
			{
				//抽象クラスは直接呼ばれることはないので、無視.
			}
		}
		
		/// <summary>
		/// Builds the actual request. Implementations pass both delegates through, so replies and
		/// errors reach this object's callbacks.
		/// </summary>
		protected abstract ServerWebRequest requestDelegate( ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate );
		
		/// <summary>
		/// Called at the end of each subclass constructor, after every field its requestDelegate
		/// reads has been stored.
		/// </summary>
		protected void setup()
        {
			MailNetwork.Initalize(RequestDelegate, m_Resource);
		}
		
		/// <summary>
		/// The factory handed to MailNetwork; each call asks the subclass for a request.
		/// </summary>
		ServerWebRequest RequestDelegate ()
        {
			return requestDelegate(ResponseDelegate, m_ErrorDelegate);
		}
		
		/// <summary>
		/// Hands the stored success and failure actions to MailNetwork, which chooses which one
		/// receives the response.
		/// </summary>
		CIResponse ResponseDelegate(ServerWebRequest request)
        {
			return MailNetwork.ResponseDelegate(request, m_SuccessAction, m_FailureAction);
		}
	}

	public class MailInBox : Base
    {
		public MailInBox(ServerWebRequest.ErrorDelegate errorDelegate, System.Action<Dictionary<string, object>> successAction, System.Action<Dictionary<string, object>> failureAction)
		: base("MailInBox", "mail_in_box", errorDelegate, successAction, failureAction)
		{
			setup();
		}
		
		/// <summary>
		/// The leading true and both delegates go straight to the matching SimMailStarter call; the
		/// auction and sent boxes do the same.
		/// </summary>
		protected override ServerWebRequest requestDelegate( ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate )
		{
			return SimMailStarter.MailInBox.CallDelegate( true, responseDelegate, errorDelegate );
		}
	}

	public class MailAuctionBox : Base
    {
		public MailAuctionBox(ServerWebRequest.ErrorDelegate errorDelegate, System.Action<Dictionary<string, object>> successAction, System.Action<Dictionary<string, object>> failureAction)
		: base("MailAuctionBox", "mail_auction_box", errorDelegate, successAction, failureAction)
		{
			setup();
		}
		
		protected override ServerWebRequest requestDelegate( ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate )
		{
			return SimMailStarter.MailAuctionBox.CallDelegate( true, responseDelegate, errorDelegate );
		}
	}
	
	public class MailSentBox : Base
    {
		public MailSentBox(ServerWebRequest.ErrorDelegate errorDelegate, System.Action<Dictionary<string, object>> successAction, System.Action<Dictionary<string, object>> failureAction)
		: base("MailSentBox", "mail_sent_box", errorDelegate, successAction, failureAction)
		{
			setup();
		}
		
		protected override ServerWebRequest requestDelegate( ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate )
		{
			return SimMailStarter.MailSentBox.CallDelegate( true, responseDelegate, errorDelegate );
		}
	}
	
	public class MailSendMessage : Base
	{
		/// <summary>
		/// Recipients, subject, body and the source mail ids are held until requestDelegate
		/// forwards them to SimMailUpdater.MailSendMessage.
		/// </summary>
		List<string> m_ToAddressList;
        List<string> m_CcAddressList;
        List<string> m_BccAddressList;
		string m_Subject = string.Empty;
		string m_Body = string.Empty;
		int m_SourceMailBoxId;
		int m_SourceMailId;
		public MailSendMessage( ServerWebRequest.ErrorDelegate errorDelegate, System.Action<Dictionary<string, object>> successAction, System.Action<Dictionary<string, object>> failureAction,
			List<string> toAddressList, List<string> ccAddressList, List<string> bccAddressList, string subject, string body, int sourceMailBoxId, int sourceMailId )
		: base("MailSendMessage", "mail_send_message", errorDelegate, successAction, failureAction)
		{
			m_ToAddressList = toAddressList;
			m_CcAddressList = ccAddressList;
			m_BccAddressList = bccAddressList;
			m_Subject = subject;
			m_Body = body;
			m_SourceMailBoxId = sourceMailBoxId;
			m_SourceMailId = sourceMailId;
			
			setup();
		}
		
		protected override ServerWebRequest requestDelegate( ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate )
		{
			return SimMailUpdater.MailSendMessage.CallDelegate( true, responseDelegate, errorDelegate, m_ToAddressList, m_CcAddressList, m_BccAddressList, m_Subject, m_Body, m_SourceMailBoxId, m_SourceMailId );
		}
	}
}
