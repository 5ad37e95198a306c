/*
 * Builds the call that withdraws a join request sent to an alliance. The form carries only
 * alliance_id, goes to BbsJoinReqCancel.do, and is tagged with the SimAllianceBBSJoinReqCancel
 * response type.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimAllianceBBSJoinReqCancel
{
	public SimAllianceBBSJoinReqCancel()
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

		// The endpoint name is appended to stBaseURL by plain concatenation, so the base must
		// already end with whatever separator the path needs.
		string				url		= ServerComWork.stBaseURL + "BbsJoinReqCancel.do";

		WWWForm				form	= new WWWForm();

        form.AddField("alliance_id", alliance_id);

		ServerWebRequest	req		= new ServerWebRequest(
										url,
										form,
										ServerComWork.hsHeader,
										dlgt,
                                        ServerConst.RESPONSE_TYPE.SimAllianceBBSJoinReqCancel,
										isTerminator
									);

		return					req;
	}
}

public class SimAllianceBBSJoinReqCancelResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceBBSJoinReqCancelResponse()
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
