/*
 * Keeps one prefetched arena duel-list result in a static slot: Call requests page 0, Parse
 * replaces the slot with the parsed response, Error fills it with an error entry, and Reset
 * empties it.
 */
using UnityEngine;
using System;
using ServerDataDefine;

public static class CDuelListPrefetch
{
	public static DuelListApplicationScript.CNetArenaDuelList	s_Result	= null;

	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		return SimArenaDuelList.callDelegate(true, RecvWebResponseRoot, 0);
	}

	public static CIResponse Parse(System.Collections.Generic.Dictionary<string, System.Object> dict)
	{
		s_Result = new DuelListApplicationScript.CNetArenaDuelList();
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new DuelListApplicationScript.CNetArenaDuelList();
		// Fatal failures store -1, others 1.
		s_Result.res_code	= isFatal ? -1 : 1;
		s_Result.error		= ServerConst.GetUnknownErrorMessage();
	}
}
