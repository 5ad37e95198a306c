/*
 * Builds the call that deletes one join board message by msg_id through JoinBbsDeleteMessage.do.
 * It follows the alliance board delete but uses its own endpoint and response type.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimAllianceJoinBbsDeleteMessage
{
	public SimAllianceJoinBbsDeleteMessage()
	{

	}

	//	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt,
			int msg_id
		)
	{

		string				url		= ServerComWork.stBaseURL + "JoinBbsDeleteMessage.do";

		WWWForm				form	= new WWWForm();
		form.AddField("msg_id", msg_id);

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinBbsDeleteMessage,
			isTerminator
		);

		return	req;
	}
}

public class SimAllianceJoinBbsDeleteMessageResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceJoinBbsDeleteMessageResponse()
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
		// Every input, null included, yields true; the reply is never read.
		return					true;
	}

}
