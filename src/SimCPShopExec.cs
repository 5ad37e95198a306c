// デバッグ用
public class SimCPShopExec
{
	public SimCPShopExec() {}

	static public ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int Index)
	{
		// Index fills the single placeholder at the end of the format, so Index 7 ends the id in
		// 7, and Index 12 ends it in 12, one character longer.
		string strEntitle_id = string.Format("XX0000-XXXX00000_00-S0000{0}", Index);
		// Unlike the other requests, this path sits under dbg/ beneath the base URL.
		string URL = ServerComWork.stBaseURL + "dbg/DbgCpShopExec.do";
		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		form.AddField("entitlement_id", strEntitle_id);

		var wr =  new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimCPShopExec, isTerminator);
		return wr;
	}
}

public class SIM_CPShopExec
{
	public int cp;

	public SIM_CPShopExec() {}
}

public class SimCPShopExecResponse : CIResponse
{
	public SIM_CPShopExec data;

	public SimCPShopExecResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	public void Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		data = new SIM_CPShopExec();
		// cp is required in the reply; a missing key throws KeyNotFoundException.
		data.cp = System.Convert.ToInt32(dict["cp"]);
	}
}
