/*
 * Builds the call that opens a new alliance board thread, posting subject and body to
 * AllianceBbsNewThread.do. The paired response class stores nothing from the reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimAllianceBbsNewThread
{
	public SimAllianceBbsNewThread()
	{

	}

	//	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt,
			string subject,
			string body
		)
	{

		string				url		= ServerComWork.stBaseURL + "AllianceBbsNewThread.do";

		WWWForm				form	= new WWWForm();
		// subject and body go into the form as given; this method makes no length or empty check.
		form.AddField("subject", subject);
		form.AddField("body", body);

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceBbsNewThread,
			isTerminator
		);

		return	req;
	}
}

public class SimAllianceBbsNewThreadResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceBbsNewThreadResponse()
	{
		res_code	= 0;
		error		= string.Empty;
	}

	//----
	//---- dict>-->data
	//----
	/** WebAPIから来たレスポンスを解析 */
	public bool
	Parse(
		 Dictionary<string, object>	dict
	)
	{
		return					true;
	}

}
