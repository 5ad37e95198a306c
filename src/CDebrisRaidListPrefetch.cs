/*
 * Holds the result of one debris raid list request in static state. Call starts the request with
 * an argument of 0. Parse and Error each replace s_Result with a new object: Parse fills it from
 * the response, and Error sets res_code to -1 when fatal or 1 otherwise, plus a generic message.
 * Reset clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CDebrisRaidListPrefetch
{
	public static DebrisRaidListApplicationScript.CNetArenaDebrisRaidList s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call( ServerWebRequest.ResponseDelegate RecvWebResponseRoot )
	{
		return SimArenaDebrisRaidList.callDelegate( true, RecvWebResponseRoot, 0 );
	}

	public static CIResponse Parse( Dictionary<string, object> dict )
	{
		s_Result = new DebrisRaidListApplicationScript.CNetArenaDebrisRaidList();
		s_Result.Parse( dict );
		return s_Result.GetCIResponse();
	}

	public static void Error( ServerConst.RESPONSE_TYPE type, bool isFatal )
	{
		s_Result = new DebrisRaidListApplicationScript.CNetArenaDebrisRaidList();
		s_Result.res_code = (isFatal) ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}
