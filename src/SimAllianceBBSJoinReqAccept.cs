/*
 * Builds the call that accepts a join request for an alliance, identified only by alliance_id. It
 * posts a form to BbsJoinReqAccept.do with the shared header, the caller's delegate, isTerminator
 * and the SimAllianceBBSJoinReqAccept response type.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimAllianceBBSJoinReqAccept
{
	public SimAllianceBBSJoinReqAccept()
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

		string				url		= ServerComWork.stBaseURL + "BbsJoinReqAccept.do";

		WWWForm				form	= new WWWForm();

        form.AddField("alliance_id", alliance_id);

		ServerWebRequest	req		= new ServerWebRequest(
										url,
										form,
										ServerComWork.hsHeader,
										dlgt,
                                        ServerConst.RESPONSE_TYPE.SimAllianceBBSJoinReqAccept,
										isTerminator
									);

		return					req;
	}
}

public class SimAllianceBBSJoinReqAcceptResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceBBSJoinReqAcceptResponse()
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
		// The reply is not read, so any dictionary, null included, counts as parsed.
		return					true;
	}

}
