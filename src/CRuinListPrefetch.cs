/*
 * Keeps one ruins list response, fetched ahead of time, in the static s_Result. Call requests type
 * 0, page 1, then Parse or Error fills s_Result, and Reset clears it.
 */
using UnityEngine;
using System.Collections.Generic;

static public class CRuinListPrefetch
{
	static public RuinNetAccessScript.RuinsListResponse s_Result = null;
	static public void Reset()
	{
		s_Result = null;
	}
    static public ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
    {
		return RuinNetAccessScript.callDelegate(true, RecvWebResponseRoot, 0, 1);
    }

	static public CIResponse Parse(Dictionary<string, object> dict)
	{
		s_Result = new RuinNetAccessScript.RuinsListResponse();
		RuinNetAccessScript.RuinsListParse(dict, s_Result);
        return s_Result;
    }
	static public void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new RuinNetAccessScript.RuinsListResponse();
		// A fatal error gives res_code -1 and any other error gives 1.
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}
