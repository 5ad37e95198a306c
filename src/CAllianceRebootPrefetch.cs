/*
 * Static prefetch that reloads alliance data for AllianceContextScript.s_AllianceID, which the
 * boot step fills in; a negative id uses the id-less server call. Parse or Error leave a new
 * alliance request in s_Result, with Error setting res_code to -1 when fatal and 1 otherwise.
 */
using System.Collections.Generic;

public static class CAllianceRebootPrefetch
{
	public static AllianceNS.CNetAllianceRequest	s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		int alliance_id = AllianceContextScript.s_AllianceID;
		if(alliance_id < 0) {
			return SimAlliance.callDelegate(true, RecvWebResponseRoot);
		}
		else {
			return SimAlliance.callDelegate(true, RecvWebResponseRoot, alliance_id);
		}
	}

	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		s_Result = new AllianceNS.CNetAllianceRequest();
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new AllianceNS.CNetAllianceRequest();
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}
