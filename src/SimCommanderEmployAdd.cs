/*
 * Sends a hire request for a commander with a name id and reads resource totals from the reply.
 * Its response class takes an already parsed dictionary rather than JSON text.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimCommanderEmployAdd
{
	// 隊員雇用 //
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt ,int c_id, int n_id)
	{
		string apiURL = ServerComWork.stBaseURL + "CommanderAddExec.do";

		// 送信データの作製 //
		var headerForm = new WWWForm();
		// These calls use the integer overload of AddField, which sends the value as decimal text.
		headerForm.AddField ("commander_id", c_id);
		headerForm.AddField ("name_id", n_id);

		// 送信後の処理を考慮して、引数で対応処理を渡しておく //
		var ret = new ServerWebRequest(
			apiURL,
			headerForm,
			ServerComWork.hsHeader,
			dlgt,
			ServerConst.RESPONSE_TYPE.SimCommanderEmployAdd,
			isTerminator,
			null, false );

		return ret;
	}
}

public class SimCommanderEmployAddResponse : CIResponse
{
	public SIM_ResourceData resource;
	
	// コンストラクタ //
	public SimCommanderEmployAddResponse()
	{
		res_code = ServerConst.RES_SUCCEED;
		error = string.Empty;
	}
	
	// パース処理 //
	public void Parse( Dictionary<string, object> dict )
	{	
		var dict1 = dict["resource"] as Dictionary<string,object>;
		// When resource is not a dictionary, as gives null and resource is left as it was.
		if( dict1 != null )
		{
			ServerUtility.Parse_SIM_ResourceData(dict1,out resource);
		}
	}
};
