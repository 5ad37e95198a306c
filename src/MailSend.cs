/*
 * Builds the form posts for the mail screens. Each nested class has one static CallDelegate that
 * joins ServerComWork.stBaseURL with its own .do path and fills a WWWForm from its arguments. It
 * then returns a ServerWebRequest with the shared header ServerComWork.hsHeader, the caller's
 * response and error delegates, RESPONSE_TYPE.SimMailUpdater and a trailing false. Nothing is kept
 * between calls, so the base URL and header on ServerComWork must be set before any call. List
 * arguments become one repeated field per element, in list order.
 */
using System.Collections.Generic;
using WWWForm = UnityEngine.WWWForm;

/// <summary>
/// Serves only as an outer scope with no members of its own, so the builders are reached as
/// SimMailUpdater.MailSendMessage and so on.
/// </summary>
public class SimMailUpdater
{

/// <summary>
/// Posts a new mail: recipients go as three separately named repeated fields, followed by subject,
/// body, sourceMailBoxId and sourceMailId.
/// </summary>
public class MailSendMessage
{
	//ターミネートフラグがtrueだと始まってしまうとユーザーが操作できない。
	static public ServerWebRequest CallDelegate(
		bool isTerminator,  	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		ServerWebRequest.ErrorDelegate edlgt,
		//アイテム数(送信相手分)
		List<string> toNameList, 
		List<string> ccNameList, 
		List<string> bccNameList, 
		//件名
		string subject,  
		//本文
		string body,

		int			sourceMailBoxId, 
		int			sourceMailId 
		)
	{
		string strServerUrl = ServerComWork.stBaseURL + "MailSend.do";

		WWWForm form = new WWWForm();

		// Each list entry adds its own to_name field, so two names give two to_name pairs; an
		// empty list sends none, and a null list throws when the foreach starts.
		foreach(string tex in toNameList ){
			form.AddField("to_name", tex);
		}
		foreach(string tex in ccNameList ){
			form.AddField("cc_name", tex);
		}
		foreach(string tex in bccNameList ){
			form.AddField("bcc_name", tex);
		}

		form.AddField("subject", subject);
		form.AddField("body", body);
		form.AddField("source_mail_box_id", sourceMailBoxId);
		form.AddField("source_mail_id", sourceMailId);

		// The response delegate is wrapped in a new ResponseDelegate that calls the same target as
		// dlgt.
		return new ServerWebRequest(strServerUrl, form, ServerComWork.hsHeader,
			new ServerWebRequest.ResponseDelegate(dlgt), ServerConst.RESPONSE_TYPE.SimMailUpdater, isTerminator, edlgt, false);
	}

}


/// <summary>
/// Asks for one mail by box and mail id, with languageFrom and languageTo sent as lang_from and
/// lang_to; every field here is always present.
/// </summary>
public class MailShowMessage
{
	//ターミネートフラグがtrueだと始まってしまうとユーザーが操作できない。
	static public ServerWebRequest CallDelegate(
		bool isTerminator,  	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		ServerWebRequest.ErrorDelegate edlgt,
		int mailBoxId, 
		int mailId,
		int languageFrom,
		int languageTo
		)
	{
		string strServerUrl = ServerComWork.stBaseURL + "MailShowMessage.do";

		WWWForm form = new WWWForm();
		form.AddField("mail_box_id", mailBoxId);
		form.AddField("mail_id", mailId);
		form.AddField("lang_from", languageFrom);
		form.AddField("lang_to", languageTo);

		return new ServerWebRequest(strServerUrl, form, ServerComWork.hsHeader,
			new ServerWebRequest.ResponseDelegate(dlgt), ServerConst.RESPONSE_TYPE.SimMailUpdater, isTerminator, edlgt, false);
	}
}

	
/// <summary>
/// Sends one repeated address field per entry plus a single type value, which is sent even when
/// addressList is empty.
/// </summary>
public class MailAddAddressBook
{
	//ターミネートフラグがtrueだと始まってしまうとユーザーが操作できない。
	static public ServerWebRequest CallDelegate(
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		ServerWebRequest.ErrorDelegate edlgt, 
		List <string> addressList,
		int type
		)
	{
		string strServerUrl = ServerComWork.stBaseURL + "MailAddAddressBook.do";

		WWWForm form = new WWWForm();

		foreach(string tex in addressList ){
			form.AddField("address", tex);
		}

		form.AddField("type", type);

		return new ServerWebRequest(strServerUrl, form, ServerComWork.hsHeader,
			new ServerWebRequest.ResponseDelegate(dlgt), ServerConst.RESPONSE_TYPE.SimMailUpdater, isTerminator, edlgt, false);
	}
}


/// <summary>
/// Same shape as MailAddAddressBook but with no type field, so an empty list yields an empty form.
/// </summary>
public class MailRemoveAddressBook
{
	//ターミネートフラグがtrueだと始まってしまうとユーザーが操作できない。
	static public ServerWebRequest CallDelegate(
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		ServerWebRequest.ErrorDelegate edlgt, 
		List <string> addressList
		)
	{
		string strServerUrl = ServerComWork.stBaseURL + "MailRemoveAddressBook.do";

		WWWForm form = new WWWForm();

		foreach(string tex in addressList ){
			form.AddField("address", tex);
		}

		return new ServerWebRequest(strServerUrl, form, ServerComWork.hsHeader,
			new ServerWebRequest.ResponseDelegate(dlgt), ServerConst.RESPONSE_TYPE.SimMailUpdater, isTerminator, edlgt, false);
	}
}


/// <summary>
/// One request can both protect and unprotect: each list goes under its own repeated field between
/// mail_box_id and auction, and an id in both lists is sent under both names.
/// </summary>
public class MailProtect
{
	//ターミネートフラグがtrueだと始まってしまうとユーザーが操作できない。
	static public ServerWebRequest CallDelegate(
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		ServerWebRequest.ErrorDelegate edlgt, 
		int mailBoxId, 
		List<int> protectMailIdList,
		List<int> unprotectMailIdList,
		int auction
		)
	{
		string strServerUrl = ServerComWork.stBaseURL + "MailProtect.do";

		WWWForm form = new WWWForm();
		form.AddField("mail_box_id", mailBoxId);
		foreach(int id in protectMailIdList ){
			form.AddField("protect_mail_id", id);
		}
		foreach(int id in unprotectMailIdList ){
			form.AddField("unprotect_mail_id", id);
		}
		
		form.AddField("auction", auction);

		return new ServerWebRequest(strServerUrl, form, ServerComWork.hsHeader,
			new ServerWebRequest.ResponseDelegate(dlgt), ServerConst.RESPONSE_TYPE.SimMailUpdater, isTerminator, edlgt, false);
	}
}


/// <summary>
/// Field order is mail_box_id, then one open_mail_id per list entry, then auction.
/// </summary>
public class MailOpen
{
	//ターミネートフラグがtrueだと始まってしまうとユーザーが操作できない。
	static public ServerWebRequest CallDelegate(
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		ServerWebRequest.ErrorDelegate edlgt, 
		int mailBoxId, 
		List<int> openMailIdList,
		int auction
		)
	{
		string strServerUrl = ServerComWork.stBaseURL + "MailOpen.do";

		WWWForm form = new WWWForm();
		form.AddField("mail_box_id", mailBoxId);
		foreach(int id in openMailIdList ){
			form.AddField("open_mail_id", id);
		}
		
		form.AddField("auction", auction);

		return new ServerWebRequest(strServerUrl, form, ServerComWork.hsHeader,
			new ServerWebRequest.ResponseDelegate(dlgt), ServerConst.RESPONSE_TYPE.SimMailUpdater, isTerminator, edlgt, false);
	}
}


/// <summary>
/// Posts to MailDel.do with delete_mail_id repeated per entry; a null deleteMailIdList throws
/// before any request is built.
/// </summary>
public class MailDelete
{
	//ターミネートフラグがtrueだと始まってしまうとユーザーが操作できない。
	static public ServerWebRequest CallDelegate(
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		ServerWebRequest.ErrorDelegate edlgt, 
		int mailBoxId, 
		List<int> deleteMailIdList,
		int auction
		)
	{
		string strServerUrl = ServerComWork.stBaseURL + "MailDel.do";

		WWWForm form = new WWWForm();
		form.AddField("mail_box_id", mailBoxId);
		foreach(int id in deleteMailIdList ){
			form.AddField("delete_mail_id", id);
		}
		
		form.AddField("auction", auction);

		return new ServerWebRequest(strServerUrl, form, ServerComWork.hsHeader,
			new ServerWebRequest.ResponseDelegate(dlgt), ServerConst.RESPONSE_TYPE.SimMailUpdater, isTerminator, edlgt, false);
	}
}


/// <summary>
/// Sends an empty form, so only the header reaches the server; it still uses the SimMailUpdater
/// response type like the other builders here.
/// </summary>
public class MailBookmarkList
{
	//ターミネートフラグがtrueだと始まってしまうとユーザーが操作できない。
	static public ServerWebRequest CallDelegate(
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		ServerWebRequest.ErrorDelegate edlgt   
		)
	{
		string strServerUrl = ServerComWork.stBaseURL + "FieldBookmarkList.do";

		WWWForm form = new WWWForm();
		
		return new ServerWebRequest(strServerUrl, form, ServerComWork.hsHeader,
			new ServerWebRequest.ResponseDelegate(dlgt), ServerConst.RESPONSE_TYPE.SimMailUpdater, isTerminator, edlgt, false);
	}
}


}//SimMailUpdater
