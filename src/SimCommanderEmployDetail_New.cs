/*
 * Builds a request to dbg/DbgCommanderDetail.do for one commander, and provides a response class
 * whose Parse reads nothing. Its res_code and error therefore keep the constructor's values unless
 * something else sets them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimCommanderEmployDetail
{
	// 隊員詳細 //
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int u_id )
	{
		string apiURL = ServerComWork.stBaseURL + "dbg/DbgCommanderDetail.do";

		// 送信データの作製 //
		var headerForm = new WWWForm();
		// The argument u_id is sent under the name commander_id.
		headerForm.AddField( "commander_id", u_id );

		// 送信後の処理を考慮して、引数で対応処理を渡しておく //
		var ret = new ServerWebRequest(
			apiURL,
			headerForm,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimCommanderEmployDetail,
			isTerminator,
			null, false );

		return ret;
	}
}

public class SimCommanderEmployDetailResponse : CIResponse
{
	// コンストラクタ //
	public SimCommanderEmployDetailResponse()
	{
		res_code = ServerConst.RES_SUCCEED;
		error = string.Empty;
	}
	
	// パース処理 //
	public void Parse( Dictionary<string, object> dict )
	{
	}
};
