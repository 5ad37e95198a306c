/*
 * Builds the request for one page of a join board thread, posting thread_id and page to
 * JoinBbsThread.do and tagging it SimAllianceJoinBbsThread; page is passed through unchanged.
 */
using UnityEngine;

public class SimAllianceJoinBbsThread
{
	public SimAllianceJoinBbsThread()
	{

	}

	//	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool isTerminator,
			ServerWebRequest.ResponseDelegate	dlgt,
			int thread_id,
			int page
		)
	{

		string				url		= ServerComWork.stBaseURL + "JoinBbsThread.do";

		WWWForm				form	= new WWWForm();
		form.AddField("thread_id", thread_id);
		form.AddField("page", page);

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinBbsThread,
			isTerminator
		);

		return	req;
	}
}
