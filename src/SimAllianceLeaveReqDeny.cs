/*
 * Denies one pending leave request by posting its id to AllianceLeaveReqDeny.do. Parse ignores the
 * reply and returns true, leaving the inherited res_code and error as the only result fields.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　脱退依頼拒否
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceLeaveReqDeny
{
	/// <summary>
	/// id is the only form field and is sent unchecked, mirroring the accept request.
	/// </summary>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int id)
	{
		string url = ServerComWork.stBaseURL + "AllianceLeaveReqDeny.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		dat.AddField("id", id);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceLeaveReqDeny,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// 盟主同盟管理　脱退依頼拒否
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceLeaveReqDenyResponse : CIResponse
{
	public SimAllianceLeaveReqDenyResponse()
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
		// dict is ignored, so every reply gives true.
		return true;
	}
}
