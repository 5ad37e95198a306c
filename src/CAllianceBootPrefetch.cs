/*
 * Static prefetch for the alliance boot. Call reads the pending alliance id from AppGlobal and
 * starts the alliance request. Parse or Error leave an alliance request object in s_Result, which
 * the boot step copies once the common prefetch is no longer busy.
 */
using System.Collections.Generic;

public static class CAllianceBootPrefetch
{
	public static AllianceNS.CNetAllianceRequest	s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		int alliance_id = 0;
		string from = string.Empty;
		AppGlobal.RecvAllianceID(ref alliance_id, ref from);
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
		// Error builds a result with no parsed data: a fatal error sets res_code to -1 and any
		// other error to 1, with a generic error message.
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}
