/*
 * Posts an empty form to AllianceJoinReqCancel.do. No id is sent, so nothing in the form names
 * which request is cancelled. Parse reads nothing and returns true.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// プレイヤー：	加盟依頼キャンセル
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinReqCancel
{
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt)
	{
		string url = ServerComWork.stBaseURL + "AllianceJoinReqCancel.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinReqCancel,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// プレイヤー：	加盟依頼キャンセル
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinReqCancelResponse : CIResponse
{
	public SimAllianceJoinReqCancelResponse()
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
		// Returns true without inspecting the reply.
		return true;
	}
}
