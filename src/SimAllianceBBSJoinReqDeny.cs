/*
 * Builds the call that turns down a join request for an alliance, sending alliance_id to
 * BbsJoinReqDeny.do with the SimAllianceBBSJoinReqDeny response type. The paired response class
 * keeps no data, and its Parse always returns true.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimAllianceBBSJoinReqDeny
{
	public SimAllianceBBSJoinReqDeny()
	{

	}

//	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool					isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt,
            int                     alliance_id
		)
	{

		string				url		= ServerComWork.stBaseURL + "BbsJoinReqDeny.do";

		WWWForm				form	= new WWWForm();

        // WWWForm.AddField with an int posts the number as decimal text, so 42 is sent as "42".
        form.AddField("alliance_id", alliance_id);

		ServerWebRequest	req		= new ServerWebRequest(
										url,
										form,
										ServerComWork.hsHeader,
										dlgt,
                                        ServerConst.RESPONSE_TYPE.SimAllianceBBSJoinReqDeny,
										isTerminator
									);

		return					req;
	}
}

public class SimAllianceBBSJoinReqDenyResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceBBSJoinReqDenyResponse()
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
