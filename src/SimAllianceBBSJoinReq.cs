/*
 * Builds the call that sends a join request, with a comment, to an alliance. callDelegate fills a
 * form with alliance_id and comment, points it at BbsJoinReq.do under ServerComWork.stBaseURL, and
 * wraps these with the shared header, the caller's delegate and the SimAllianceBBSJoinReq response
 * type. The response class starts at res_code 0 with an empty error, and its Parse returns true
 * without reading the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimAllianceBBSJoinReq
{
	public SimAllianceBBSJoinReq()
	{

	}

//	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool					isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt,
            int                     alliance_id,
            string                  comment
		)
	{

		string				url		= ServerComWork.stBaseURL + "BbsJoinReq.do";

		WWWForm				form	= new WWWForm();

        form.AddField("alliance_id", alliance_id);
        form.AddField("comment", comment);

		ServerWebRequest	req		= new ServerWebRequest(
										url,
										form,
										ServerComWork.hsHeader,
										dlgt,
                                        ServerConst.RESPONSE_TYPE.SimAllianceBBSJoinReq,
										isTerminator
									);

		return					req;
	}
}

public class SimAllianceBBSJoinReqResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceBBSJoinReqResponse()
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
