/*
 * Static prefetch for the member list of the alliance in AllianceContextScript.s_SIMAlliance,
 * which Call reads and so must be set by then. Parse stores a freshly parsed member request in
 * s_Result. Error stores one with a generic message and a res_code of -1 if fatal, or 1 otherwise.
 */
using System.Collections.Generic;

public static class CAllianceMemberPrefetch
{
	public static AllianceNS.CNetMemberRequest		s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		int alliance_id = AllianceContextScript.s_SIMAlliance.alliance_id;
		return SimAllianceMember.callDelegate(true, RecvWebResponseRoot, alliance_id);
	}

	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		s_Result = new AllianceNS.CNetMemberRequest();
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new AllianceNS.CNetMemberRequest();
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}
