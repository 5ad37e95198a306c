/*
 * Builds the request that asks AllianceBbsTranslate.do to translate one board message, naming it
 * by thread_id and message_id and sending lang_from and lang_to as integer codes. The request is
 * tagged SimAllianceBbsTranslate, the same name stem as SimAllianceBbsTranslateResponse, which
 * reads a single body field.
 */
using UnityEngine;

public class SimAllianceBbsTranslate
{

	public SimAllianceBbsTranslate()
	{

	}

	/** コールバックとエラー時の中断可否を持つスレッドリクエスト作成 */
	public static ServerWebRequest
		callDelegate(
			bool															isTerminator,                                                          
			ServerWebRequest.ResponseDelegate	dlgt,
			int																thread_id,
			int																message_id,
			int																lang_from,
			int																lang_to
		)
	{
		string	url		          = ServerComWork.stBaseURL + "AllianceBbsTranslate.do";
		WWWForm				form	= new WWWForm();
		form.AddField("thread_id", thread_id);
		form.AddField("message_id", message_id);
		form.AddField("lang_from", lang_from);
		form.AddField("lang_to", lang_to);

		ServerWebRequest	req		= new ServerWebRequest(
			url,
			form,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceBbsTranslate,
			isTerminator
		);

		return	req;
	}
}
