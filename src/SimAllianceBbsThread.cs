/*
 * Builds the request for one page of an alliance board thread, posting thread_id and page to
 * AllianceBbsThread.do. The page value is passed through unchanged, and the request is tagged
 * SimAllianceBbsThread.
 */
using UnityEngine;

public class SimAllianceBbsThread
{
	public SimAllianceBbsThread()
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

		string				url		= ServerComWork.stBaseURL + "AllianceBbsThread.do";

		WWWForm				form	= new WWWForm();
		form.AddField("thread_id", thread_id);
		form.AddField("page", page);

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceBbsThread,
			isTerminator
		);

		return	req;
	}
}
