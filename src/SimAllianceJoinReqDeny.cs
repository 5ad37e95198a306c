/*
 * Denies one pending join request, identified by id, by posting it to AllianceJoinReqDeny.do.
 * Parse reads nothing and returns true, so only the inherited res_code and error carry a result.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　加盟依頼拒否
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinReqDeny
{
	/// <summary>
	/// id is the only form field and is sent unchecked, in the same shape as the accept request.
	/// </summary>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int id)
	{
		string url = ServerComWork.stBaseURL + "AllianceJoinReqDeny.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		dat.AddField("id", id);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinReqDeny,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　加盟依頼拒否
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinReqDenyResponse : CIResponse
{
	public SimAllianceJoinReqDenyResponse()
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
		// dict is ignored, so any reply yields true.
		return true;
	}
}
