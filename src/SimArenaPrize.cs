/*
 * Posts a prize index to ArenaPrize.do and parses the reply into title, description and message
 * strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimArenaPrize{

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int idx){
		string url = ServerComWork.stBaseURL + "ArenaPrize.do";
		WWWForm headerParams = new WWWForm ();

		// idx is always posted, whatever its value.
		headerParams.AddField("idx",idx);
		
		ServerWebRequest webRequest = new ServerWebRequest(url,headerParams,ServerComWork.hsHeader,dlgt,ServerConst.RESPONSE_TYPE.SimArenaPrize,isTerminator);
		return webRequest;
	}
}

public class SIM_ArenaPrize{
	
	public string title;
	public string desc;
	public string msg;
}


public class SimArenaPrizeResponse : CIResponse
{
	public SIM_ArenaPrize data;

	public SimArenaPrizeResponse(){
		res_code = 0;
		error = string.Empty;
	}

	/// <summary>
	/// All three keys are required, and each is converted to a string rather than cast.
	/// </summary>
	public void Parse(Dictionary<string,System.Object> dict)
	{
		data = new SIM_ArenaPrize ();
		data.title = System.Convert.ToString(dict["title"]);
		data.desc  = System.Convert.ToString(dict["desc"]);
		data.msg   = System.Convert.ToString(dict["msg"]);

	}
}
