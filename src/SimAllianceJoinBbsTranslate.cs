/*
 * Sends a request to translate one recruitment board message and reads back the translated text.
 * callDelegate posts thread_id, message_id, lang_from and lang_to as form fields to
 * JoinBbsTranslate.do and tags the request with its own response type. The response class's Parse
 * then copies the body string into a new SIM_AllianceJoinBbsTranslate held in data.
 */
using System.Collections.Generic;
using UnityEngine;

public class SIM_AllianceJoinBbsTranslate
{
	public string body; // 翻訳後のメッセージ.
}

//------------------------------------------------------------------------------
/// <summary>
/// BBS募集メッセージの翻訳
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinBbsTranslate
{
	/// <summary>
	/// The language codes are sent as plain ints, and nothing here checks their range or whether
	/// lang_from differs from lang_to.
	/// </summary>
	public static ServerWebRequest callDelegate(
		bool isTerminator,
		ServerWebRequest.ResponseDelegate dlgt,
		int thread_id,
		int message_id,
		int lang_from,
		int lang_to)
	{
		string url = ServerComWork.stBaseURL + "JoinBbsTranslate.do";

		// リクエストデータ.
		WWWForm dat = new WWWForm();
		dat.AddField("thread_id"	, thread_id);
		dat.AddField("message_id"	, message_id);
		dat.AddField("lang_from"	, lang_from);
		dat.AddField("lang_to"		, lang_to);

		// リクエスト送信.
		ServerWebRequest swr = new ServerWebRequest(
			url,
			dat,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimAllianceJoinBbsTranslate,
			isTerminator,
			null,		// ErrorDelegate.
			false);		// リトライ許可.

		return swr;
	}
}

//------------------------------------------------------------------------------
/// <summary>
/// BBS募集メッセージの翻訳
/// </summary>
//------------------------------------------------------------------------------
public class SimAllianceJoinBbsTranslateResponse : CIResponse
{
	public SIM_AllianceJoinBbsTranslate data;

	public SimAllianceJoinBbsTranslateResponse()
	{
		// res_code and error are inherited from CIResponse and start at 0 and an empty string.
		res_code = 0;
		error = string.Empty;
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// パース
	/// </summary>
	//--------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_AllianceJoinBbsTranslate();

		// data is replaced on every call. A missing body key throws KeyNotFoundException, and
		// Convert.ToString turns a null value into an empty string.
		data.body		= System.Convert.ToString(dict["body"]);
	}
}
