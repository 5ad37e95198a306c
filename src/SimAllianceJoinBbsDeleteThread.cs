/*
 * Builds the call that deletes a join board thread by thread_id through JoinBbsDeleteThread.do,
 * tagged SimAllianceJoinBbsDeleteThread. The response class stores no reply data.
 */
using UnityEngine;
using System.Collections.Generic;


public class SimAllianceJoinBbsDeleteThread
{
	public SimAllianceJoinBbsDeleteThread()
	{

	}

	//	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt,
			int thread_id
		)
	{

		string				url		= ServerComWork.stBaseURL + "JoinBbsDeleteThread.do";

		WWWForm				form	= new WWWForm();
		// thread_id is the only form field; the alliance board version posts the same key to a
		// different endpoint.
		form.AddField("thread_id", thread_id);

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinBbsDeleteThread,
			isTerminator
		);

		return	req;
	}
}

public class SimAllianceJoinBbsDeleteThreadResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceJoinBbsDeleteThreadResponse()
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
