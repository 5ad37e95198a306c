/*
 * Builds the call that deletes one alliance board message by msg_id via
 * AllianceBbsDeleteMessage.do. It also defines a response class that keeps no data from the reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimAllianceBbsDeleteMessage
{
	public SimAllianceBbsDeleteMessage()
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

		string				url		= ServerComWork.stBaseURL + "AllianceBbsDeleteMessage.do";

		WWWForm				form	= new WWWForm();
		// msg_id is the only form field this call sends.
		form.AddField("msg_id", msg_id);

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceBbsDeleteMessage,
			isTerminator
		);

		return	req;
	}
}

public class SimAllianceBbsDeleteMessageResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceBbsDeleteMessageResponse()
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
		// Parse ignores dict and returns true for every input, null included.
		return					true;
	}

}
