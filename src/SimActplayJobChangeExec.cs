/////////////////////////////////////////////////////////////////////////////////////////////////////////////
// アクションクラスチェンジ実行
using System.Collections.Generic;
using UnityEngine;

public class SimActplayJobChangeExec 
{
	/// <summary>
	/// Puts job_id into the form as an integer field and tags the request SimActplayJobChangeExec;
	/// the value is not checked, so any int is added.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, 
												int job_id)
	{
		string url = ServerComWork.stBaseURL + "ActplayJobChangeExec.do";
		
		WWWForm wwwForm = new WWWForm();
		
		wwwForm.AddField ("job_id", job_id);
		ServerWebRequest ret = new ServerWebRequest(url, wwwForm, ServerComWork.hsHeader,
													dlgt, ServerConst.RESPONSE_TYPE.SimActplayJobChangeExec, isTerminator);
		
		return ret;
	}
}


public class SimActplayJobChangeExecResponse : CIResponse
{
	public SimActplayJobChangeExecResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}
	/// <summary>
	/// Reads no keys and returns true for every input.
	/// </summary>
	public bool Parse(Dictionary<string, object> dict)
	{
		return true;
	}

}
