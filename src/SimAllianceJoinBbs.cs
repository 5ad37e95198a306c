/*
 * Builds the request for the join board's thread list from JoinBbs.do; the form has no fields, and
 * the request is tagged with the SimAllianceJoinBbs response type.
 */
using UnityEngine;

public class SimAllianceJoinBbs
{
	public SimAllianceJoinBbs()
	{

	}

	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt
		)
	{
		string	url		= ServerComWork.stBaseURL + "JoinBbs.do";
		WWWForm				form	= new WWWForm();

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinBbs,
			isTerminator
		);

		return	req;
	}
}
