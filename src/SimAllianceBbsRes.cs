/*
 * Builds the call that posts a reply into an existing alliance board thread. The form carries
 * thread_id and body and goes to AllianceBbsRes.do with the SimAllianceBbsRes response type.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimAllianceBbsRes
{
	public SimAllianceBbsRes()
	{

	}

	//	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt,
			int thread_id,
			string body
		)
	{

		string				url		= ServerComWork.stBaseURL + "AllianceBbsRes.do";

		WWWForm				form	= new WWWForm();
		form.AddField("thread_id", thread_id);
		form.AddField("body", body);

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceBbsRes,
			isTerminator
		);

		return	req;
	}
}

public class SimAllianceBbsResResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceBbsResResponse()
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
		// The reply dictionary is not read; every call returns true.
		return					true;
	}

}
