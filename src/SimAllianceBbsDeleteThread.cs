/*
 * Builds the call that deletes a whole alliance board thread by thread_id through
 * AllianceBbsDeleteThread.do, tagged with the SimAllianceBbsDeleteThread response type.
 */
using UnityEngine;
using System.Collections.Generic;


public class SimAllianceBbsDeleteThread
{
	public SimAllianceBbsDeleteThread()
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

		string				url		= ServerComWork.stBaseURL + "AllianceBbsDeleteThread.do";

		WWWForm				form	= new WWWForm();
		form.AddField("thread_id", thread_id);

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceBbsDeleteThread,
			isTerminator
		);

		return	req;
	}
}

public class SimAllianceBbsDeleteThreadResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceBbsDeleteThreadResponse()
	{
		// The constructor starts every instance at res_code 0 with an empty error, before any
		// reply is seen.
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
		// The reply dictionary is not read; every call returns true.
		return					true;
	}

}
