/*
 * Accepts one pending leave request by posting its id to AllianceLeaveReqAccept.do. Parse reads
 * nothing and returns true, so only the inherited res_code and error describe the outcome.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　脱退依頼受付
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceLeaveReqAccept
{
	/// <summary>
	/// id is the only form field and is sent without any range check.
	/// </summary>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int id)
	{
		string url = ServerComWork.stBaseURL + "AllianceLeaveReqAccept.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		dat.AddField("id", id);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceLeaveReqAccept,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　脱退依頼受付
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceLeaveReqAcceptResponse : CIResponse
{
	public SimAllianceLeaveReqAcceptResponse()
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
		// Returns true regardless of the reply, since dict is never read.
		return true;
	}
}
