/*
 * Builds the call that withdraws an invite request, naming the target by alliance_id and posting
 * it to AllianceInviteReqCancel.do. The paired response class sets res_code 0 and an empty error
 * and reads nothing from the reply.
 */
using UnityEngine;
using System.Collections.Generic;


public class SimAllianceInviteReqCancel
{
	public SimAllianceInviteReqCancel()
	{

	}

//	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool					isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt,
            int                     alliance_id
		)
	{

		string				url		= ServerComWork.stBaseURL + "AllianceInviteReqCancel.do";

		WWWForm				form	= new WWWForm();

        // Here the key is alliance_id, while accept and deny send an id field.
        form.AddField("alliance_id", alliance_id);

		ServerWebRequest	req		= new ServerWebRequest(
										url,
										form,
										ServerComWork.hsHeader,
										dlgt,
                                        ServerConst.RESPONSE_TYPE.SimAllianceInviteReqCancel,
										isTerminator
									);

		return					req;
	}
}

public class SimAllianceInviteReqCancelResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceInviteReqCancelResponse()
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
