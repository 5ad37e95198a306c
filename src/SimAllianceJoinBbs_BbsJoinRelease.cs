/*
 * Posts alliance_id and join_alliance_id to BbsJoinRelease.do to release one board join state.
 * Parse ignores the reply dictionary and returns true, so any outcome has to be read from the
 * res_code and error fields inherited from CIResponse, which the constructor resets to 0 and an
 * empty string.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// 同盟BBS　加入状態の解除
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinBbs_BbsJoinRelease
{
	/// <summary>
	/// Both ids are always added, and neither is checked here.
	/// </summary>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int alliance_id,
		int join_alliance_id)
	{
		string url = ServerComWork.stBaseURL + "BbsJoinRelease.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();
		dat.AddField("alliance_id", alliance_id);
		dat.AddField("join_alliance_id", join_alliance_id);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinBbs_BbsJoinRelease,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// 同盟BBS　加入状態の解除
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinBbs_BbsJoinReleaseResponse : CIResponse
{
	public SimAllianceJoinBbs_BbsJoinReleaseResponse()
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
		// dict is never read, so even a null or empty dictionary returns true.
		return true;
	}
}
