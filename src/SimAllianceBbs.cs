/*
 * Builds the request for the alliance board's thread list from AllianceBbs.do; the form carries no
 * fields, and the request is tagged SimAllianceBbs.
 */
using UnityEngine;

public class SimAllianceBbs
{
	public SimAllianceBbs()
	{

	}

	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt
		)
	{
		string	url		= ServerComWork.stBaseURL + "AllianceBbs.do";
		WWWForm				form	= new WWWForm();

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceBbs,
			isTerminator
		);

		return	req;
	}
}
