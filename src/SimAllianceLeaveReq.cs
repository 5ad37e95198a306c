/*
 * Posts a leave request or leave-state change to AllianceLeaveReq.do and parses nothing back.
 * Unlike the join request, state is sent even when negative, and no alliance id is included. Parse
 * always returns true.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// プレイヤー：	脱退依頼／状態変更
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceLeaveReq
{
	/// <summary>
	/// state and comment are added to the form.
	/// </summary>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int state,
		string comment)
	{
		string url = ServerComWork.stBaseURL + "AllianceLeaveReq.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		// There is no negative check here, so state -1 is sent as -1, whereas SimAllianceJoinReq
		// drops negative states.
		dat.AddField("state", state);
		dat.AddField("comment", comment);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceLeaveReq,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// プレイヤー：	脱退依頼／状態変更
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceLeaveReqResponse : CIResponse
{
	public SimAllianceLeaveReqResponse()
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
		// True for any reply, because dict is ignored.
		return true;
	}
}
