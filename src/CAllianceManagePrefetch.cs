/*
 * Static prefetch for alliance management data, keyed by the id in
 * AllianceContextScript.s_SIMAlliance, which must be set before Call runs. Parse and Error each
 * put a new management request in s_Result; Error sets res_code to -1 when fatal and 1 otherwise.
 */
using System.Collections.Generic;

public static class CAllianceManagePrefetch
{
	public static AllianceNS.CNetManageRequest		s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		int alliance_id = AllianceContextScript.s_SIMAlliance.alliance_id;
		return SimAllianceManage.callDelegate(true, RecvWebResponseRoot, alliance_id);
	}

	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		s_Result = new AllianceNS.CNetManageRequest();
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new AllianceNS.CNetManageRequest();
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}
