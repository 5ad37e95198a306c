/// <summary>
/// Builds the ArenaUnitEntry request, posting field, unit and regulation ids as form fields, and
/// defines a response whose Parse returns without reading any key.
/// </summary>
public class SimArenaUnitEntry
{
	public SimArenaUnitEntry() {}

	static public ServerWebRequest callDelegate(
		bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
		int field_id, int unit_no, int regulation_id)
	{
		// The endpoint name is appended to the shared base URL, so changing
		// ServerComWork.stBaseURL changes the target of this request too.
		string URL = ServerComWork.stBaseURL + "ArenaUnitEntry.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		form.AddField("field_id",		field_id);
		form.AddField("unit_no",		unit_no);
		form.AddField("regulation_id",	regulation_id);

		var wr =  new ServerWebRequest(URL, form, ServerComWork.hsHeader,
			dlgt, ServerConst.RESPONSE_TYPE.SimArenaUnitEntry, isTerminator);
		return wr;
	}
}

public class SimArenaUnitEntryResponse : CIResponse
{
	public SimArenaUnitEntryResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	public void	Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		if (dict == null)
			return;
	}
}
