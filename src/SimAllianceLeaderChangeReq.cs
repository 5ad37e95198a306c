/*
 * Posts one user_id to AllianceLeaderChangeReq.do to ask for a leader change. Parse reads nothing
 * and returns true, leaving the inherited res_code and error as the result fields.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// 盟主譲渡依頼
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceLeaderChangeReq
{
	/// <summary>
	/// user_id is the only form field and is sent as given, with no check for zero or negative
	/// values.
	/// </summary>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int user_id)
	{
		string url = ServerComWork.stBaseURL + "AllianceLeaderChangeReq.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		dat.AddField("user_id", user_id);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceLeaderChangeReq,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// 盟主譲渡依頼
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceLeaderChangeReqResponse : CIResponse
{
	public SimAllianceLeaderChangeReqResponse()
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
		// Returns true for any reply because dict is not read.
		return true;
	}
}
