/*
 * Builds the call that starts a join board thread, posting subject and body to JoinBbsNewThread.do
 * with the SimAllianceJoinBbsNewThread response type. The paired response class's Parse returns
 * true without reading the reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimAllianceJoinBbsNewThread
{
	public SimAllianceJoinBbsNewThread()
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

		string				url		= ServerComWork.stBaseURL + "JoinBbsNewThread.do";

		WWWForm				form	= new WWWForm();
		form.AddField("subject", subject);
		form.AddField("body", body);

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinBbsNewThread,
			isTerminator
		);

		return	req;
	}
}

public class SimAllianceJoinBbsNewThreadResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceJoinBbsNewThreadResponse()
	{
		// A new instance starts at res_code 0 with an empty error.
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
