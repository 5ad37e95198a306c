/*
 * Builds the call that declines an invite request by its id through AllianceInviteReqDeny.do,
 * tagged SimAllianceInviteReqDeny. The response class's Parse returns true without inspecting the
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;


public class SimAllianceInviteReqDeny
{
	public SimAllianceInviteReqDeny()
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

		string				url		= ServerComWork.stBaseURL + "AllianceInviteReqDeny.do";

		WWWForm				form	= new WWWForm();

        form.AddField("id", id);

		// isTerminator is forwarded unchanged into the request, alongside the caller's delegate
		// and the shared header.
		ServerWebRequest	req		= new ServerWebRequest(
										url,
										form,
										ServerComWork.hsHeader,
										dlgt,
                                        ServerConst.RESPONSE_TYPE.SimAllianceInviteReqDeny,
										isTerminator
									);

		return					req;
	}
}

public class SimAllianceInviteReqDenyResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceInviteReqDenyResponse()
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
		return					true;
	}

}
