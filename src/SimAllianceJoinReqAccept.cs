/*
 * Accepts one pending join request, identified by id, by posting it to AllianceJoinReqAccept.do.
 * Parse reads nothing and returns true, which leaves the inherited res_code and error as the only
 * fields that describe the result.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　加盟依頼受付
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinReqAccept
{
	/// <summary>
	/// id is the only form field and is sent without a range check.
	/// </summary>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int id)
	{
		string url = ServerComWork.stBaseURL + "AllianceJoinReqAccept.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		dat.AddField("id", id);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinReqAccept,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　加盟依頼受付
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinReqAcceptResponse : CIResponse
{
	public SimAllianceJoinReqAcceptResponse()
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
		// dict is not read, so the result is true whatever the reply contains.
		return true;
	}
}
