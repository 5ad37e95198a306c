/*
 * Posts a join request or state change for an alliance to AllianceJoinReq.do. The form always
 * holds alliance_id and comment, while state is included only when it is zero or more. The
 * response Parse reads nothing and returns true.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// プレイヤー：	加盟依頼／状態変更
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinReq
{
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int alliance_id,
		int state,
		string comment)
	{
		string url = ServerComWork.stBaseURL + "AllianceJoinReq.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		dat.AddField("alliance_id",alliance_id);
		// A negative state leaves the field out entirely. For example, state -1 sends only
		// alliance_id and comment, while state 0 is sent.
		if( state >= 0	)
		{
			dat.AddField("state",	state	);
		}
		// comment is added every time, empty or not.
		dat.AddField("comment",	comment	);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinReq,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// プレイヤー：	加盟依頼／状態変更
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinReqResponse : CIResponse
{
	public SimAllianceJoinReqResponse()
	{
		res_code = 0;
		error = string.Empty;
	}
	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public bool Parse(Dictionary<string, object> dict)
	{
		// dict is ignored, so any reply returns true.
		return true;
	}
}
