/*
 * Posts an empty form to AllianceLeaveReqCancel.do. Because no id is sent, nothing in the form
 * names which request is cancelled. Parse reads nothing and returns true.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
/// <summary>
/// プレイヤー：	脱退依頼キャンセル
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceLeaveReqCancel
{
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt)
	{
		string url = ServerComWork.stBaseURL + "AllianceLeaveReqCancel.do";
		// リクエストデータ.
		WWWForm dat = new WWWForm();

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceLeaveReqCancel,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// プレイヤー：	脱退依頼キャンセル
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceLeaveReqCancelResponse : CIResponse
{
	public SimAllianceLeaveReqCancelResponse()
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
