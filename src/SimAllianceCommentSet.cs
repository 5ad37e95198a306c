/*
 * Builds the call that sets the alliance comment, sending a single comment field to
 * AllianceCommentSet.do. It also defines a response class whose Parse returns true without reading
 * the reply.
 */
using UnityEngine;
using System.Collections.Generic;


public class SimAllianceCommentSet
{
	public SimAllianceCommentSet()
	{

	}

	//	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt,
			string comment
		)
	{

		string				url		= ServerComWork.stBaseURL + "AllianceCommentSet.do";

		WWWForm				form	= new WWWForm();

		form.AddField("comment", comment);

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceCommentSet,
			isTerminator
		);

		return	req;
	}
}

public class SimAllianceCommentSetResponse : CIResponse
{
	//----
	//---- データ受け取りデータ構造定義
	//----
	public	SimAllianceCommentSetResponse()
	{
		// res_code and error start at 0 and empty, so a fresh instance holds no error until
		// another step sets them.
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
