/*
 * Builds the call that sends an alliance invite request: alliance_id, state and comment go as form
 * fields to AllianceInviteReq.do, and the request is tagged SimAllianceInviteReq. The response
 * class keeps no data, and its Parse returns true for any dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimAllianceInviteReq
{
	public SimAllianceInviteReq()
	{

	}

//	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool					isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt,
            int                     alliance_id,
            int                     state,
            string                  comment
		)
	{

		string				url		= ServerComWork.stBaseURL + "AllianceInviteReq.do";

		WWWForm				form	= new WWWForm();

        form.AddField("alliance_id", alliance_id);
		// state is sent as the raw integer the caller passes; nothing here checks its range.
		form.AddField("state", state);
        form.AddField("comment", comment);

		ServerWebRequest	req		= new ServerWebRequest(
										url,
										form,
										ServerComWork.hsHeader,
										dlgt,
                                        ServerConst.RESPONSE_TYPE.SimAllianceInviteReq,
										isTerminator
									);

		return					req;
	}
}

public class SimAllianceInviteReqResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceInviteReqResponse()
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
