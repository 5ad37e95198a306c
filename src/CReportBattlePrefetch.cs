/*
 * Starts the battle-detail web request that matches the current report context and keeps the
 * outcome in one shared static result. Call chooses a request by report type. The response then
 * lands in Parse or Error, and either one replaces s_Result with a fresh object; Reset clears it.
 */
using UnityEngine;
using System.Collections.Generic;


/**
 * バトルレポートをキャッシュする
 */
public static class CReportBattlePrefetch
{
	/// <summary>
	/// Holds the outcome of the latest Parse or Error. It is null until one of them runs, and again
	/// after Reset.
	/// </summary>
	public static ReportNS.CNetBattleDetailRequest s_Result = null;

	public static ServerWebRequest Call( ServerWebRequest.ResponseDelegate RecvWebResponseRoot )
	{
		// With no current report, the request is sent with report id 0.
		int report_id = ReportContextScript.Current != null? ReportContextScript.Current.report_id: 0;

		switch( ReportContextScript.Type )
		{
		// GvG
		case 4:
		case 5:
		case 6:
		case 7:
		case 9:
		case 10:
		case 11:
			return SimArenaReportBattleDetail.callDelegate( true, RecvWebResponseRoot, report_id, ReportContextScript.ListType( ReportContextScript.GetAllianceMode() ), ReportContextScript.Type );

		// GvR
		case 19:
		case 20:
		case 21:
		case 22:
		case 23:
			return SimArenaRaidReportBattleDetail.callDelegate( true, RecvWebResponseRoot, report_id, ReportContextScript.ListType( ReportContextScript.GetAllianceMode() ), ReportContextScript.Type );
		
		// GvE
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
			return SimArenaDebrisRaidReportBattleDetail.callDelegate( true, RecvWebResponseRoot, report_id, ReportContextScript.ListType( ReportContextScript.GetAllianceMode() ), ReportContextScript.Type );
			
		// Quest
		case 8:
			return SimArenaExamReportBattleDetail.callDelegate( true, RecvWebResponseRoot, report_id, ReportContextScript.ListType( ReportContextScript.GetAllianceMode() ), ReportContextScript.Type );

		// Any other type value uses the general report detail request.
		default:
			return SimReportBattleDetail.callDelegate( true, RecvWebResponseRoot, report_id, ReportContextScript.ListType( ReportContextScript.GetAllianceMode() ), ReportContextScript.Type );

		}
	}
	
	public static CIResponse Parse( Dictionary<string,object> dict )
	{
		s_Result = new ReportNS.CNetBattleDetailRequest();
		s_Result.Parse( dict );
		
		return s_Result.GetCIResponse();
	}
	
	public static void Error( ServerConst.RESPONSE_TYPE type, bool isFatal )
	{
		s_Result = new ReportNS.CNetBattleDetailRequest();
		
		// A fatal error is recorded as code -1 and any other as 1; the message is always the
		// generic unknown-error text.
		s_Result.res_code = isFatal? -1: 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
		
	}
	
	public static void 	Reset()
	{
		s_Result = null;
	}
	
}
