/// <summary>
/// Builds the Ballista request with a field id, the target coordinates tx and ty, and a start
/// value. The reply is parsed into SIM_Ballista: an execution flag, two times and optional resource
/// data.
/// </summary>
public class SimBallista
{
	public SimBallista() {}

	static public ServerWebRequest callDelegate(
		bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
		int field_id, int tx, int ty, int start)
	{
		string URL = ServerComWork.stBaseURL + "Ballista.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		form.AddField("field_id",		field_id);
		form.AddField("tx",				tx);
		form.AddField("ty",				ty);
		form.AddField("start",			start);

		var wr =  new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimBallista, isTerminator);
		return wr;
	}
}

public class SIM_Ballista
{
	public bool is_exec;
	public long attack_end_tm;
	public long recover_tm;
	public SIM_ResourceData resource;

	public SIM_Ballista() {}
}

public class SimBallistaResponse : CIResponse
{
	public SIM_Ballista data;

	public SimBallistaResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	public void	Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		data			= new SIM_Ballista();
		// Convert.ToBoolean accepts a bool or a number, and any nonzero number gives true; a
		// string must read "True" or "False".
		data.is_exec	= System.Convert.ToBoolean(dict["is_exec"]);

		data.attack_end_tm	= System.Convert.ToInt64(dict["attack_end_tm"]);
		data.recover_tm	 	= System.Convert.ToInt64(dict["recover_tm"]);

		// A null or non-dictionary resource value skips parsing and leaves data.resource unset,
		// but a missing resource key still throws.
		var dict_sub = dict["resource"] as System.Collections.Generic.Dictionary<string, object>;
		if (dict_sub != null)
			ServerUtility.Parse_SIM_ResourceData(dict_sub, out data.resource);
	}
}
