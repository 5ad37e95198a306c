/*
 * Builds the call that accepts an invite request, sending its id to AllianceInviteReqAccept.do
 * with the SimAllianceInviteReqAccept response type.
 */
using UnityEngine;
using System.Collections.Generic;


public class SimAllianceInviteReqAccept
{
	public SimAllianceInviteReqAccept()
	{

	}

	//	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool					isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt,
			int                     id
		)
	{

		string				url		= ServerComWork.stBaseURL + "AllianceInviteReqAccept.do";

		WWWForm				form	= new WWWForm();

		// The cancel call sends alliance_id, but this one identifies the request by a plain id
		// field.
		form.AddField("id", id);

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceInviteReqAccept,
			isTerminator
		);

		return					req;
	}
}
public class SimAllianceInviteReqAcceptResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceInviteReqAcceptResponse()
	{
		res_code	= 0;
		error		= string.Empty;
	}

	//----
	//---- dict>-->data
	//----
	/** WebAPIから来たレスポンスを解析 */
	public bool
	Parse(
		 Dictionary<string, object>	dict
	)
	{
		// The reply is not read; any dictionary, null included, yields true.
		return					true;
	}

}
