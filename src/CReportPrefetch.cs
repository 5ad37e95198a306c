/*
 * Prefetches the first page of the report list, picking the endpoint from the pending arena
 * transition or, when there is none, from the alliance-mode list type. Call records which list it
 * asked for in s_ReportMode. Parse reads that mode so the CNetUserListRequest it builds in
 * s_Result later targets the same endpoint. Error builds a result with only a failure code and a
 * generic message. Reset clears both static fields before a fresh prefetch.
 */
using UnityEngine;
using System.Collections.Generic;
using ReportNS;


public static class CReportPrefetch
{
	/// <summary>
	/// Holds the last parsed or failed result; it is null until Parse or Error runs, and Reset sets
	/// it back to null.
	/// </summary>
	static public CNetUserListRequest s_Result = null;
	
	/// <summary>
	/// Matches CNetUserListRequest.MODE by name but not by number: here DEBRIS_RAID is 4 and TRIAL
	/// is 5, so Parse maps each case explicitly instead of casting.
	/// </summary>
	private enum REPORTMODE : System.Byte
	{
		NORMAL		= 0,	/* 通常報告 */
		ALLIANCE	= 1,
		DUEL,
		RAID,
		DEBRIS_RAID,
		TRIAL,
		MAX
	};
	static private	REPORTMODE	s_ReportMode = REPORTMODE.NORMAL;

	static public void Reset()
	{
		s_Result = null;
		s_ReportMode = REPORTMODE.NORMAL;
	}
	static public ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot )
	{
		AppGlobal.ArenaTransition arenaTransition = AppGlobal.GetArenaTransition();
		// Any transition other than None returns before the list-type switch, so an arena list
		// takes precedence over the normal and alliance lists.
		if( arenaTransition != AppGlobal.ArenaTransition.None )
		{
			// The same transition is written back, so code that reads it after this prefetch sees
			// the value this call saw.
			AppGlobal.SetArenaTransition( arenaTransition );	// もう一回もどしておく
			if( arenaTransition == AppGlobal.ArenaTransition.Duel )
			{
				s_ReportMode = REPORTMODE.DUEL;
				return SimReportArenaReportList.callDelegate(true, RecvWebResponseRoot, ReportContextScript.Type, ReportContextScript.Page );
			}
			else if( arenaTransition == AppGlobal.ArenaTransition.Raid )
			{
				s_ReportMode = REPORTMODE.RAID;
				return SimReportRaidReportList.callDelegate(true, RecvWebResponseRoot, ReportContextScript.Type, ReportContextScript.Page );
			}
			else if( arenaTransition == AppGlobal.ArenaTransition.DebrisRaid )
			{
				s_ReportMode = REPORTMODE.DEBRIS_RAID;
				return SimReportDebrisRaidReportList.callDelegate(true, RecvWebResponseRoot, ReportContextScript.Type, ReportContextScript.Page );
			}
			else
			{
				// Every transition that is not Duel, Raid or DebrisRaid ends up here.
				s_ReportMode = REPORTMODE.TRIAL;
				return SimReportExamReportList.callDelegate(true, RecvWebResponseRoot, ReportContextScript.Type, ReportContextScript.Page );
			}
		}
		switch( ReportContextScript.ListType(ReportContextScript.GetAllianceMode()) )
		{
			case 1 :
				s_ReportMode = REPORTMODE.ALLIANCE;
				// Only list type 1 picks the alliance list; the zeros and empty string leave the
				// name and coordinate filters unset.
				return SimReportAllianceReportList.callDelegate(true, RecvWebResponseRoot, ReportContextScript.Type, ReportContextScript.Page, 0, string.Empty, 0, 0, 0 );
			default :
				s_ReportMode = REPORTMODE.NORMAL;
				return SimReportUserReportList.callDelegate(true, RecvWebResponseRoot, ReportContextScript.Type, ReportContextScript.Page, 0, string.Empty, 0, 0, 0 );
		}
	}
	static public CIResponse Parse(Dictionary<string,object> dict)
	{
		s_Result = new CNetUserListRequest();
		switch( s_ReportMode )
		{
			case REPORTMODE.NORMAL :
			default :
				s_Result.Mode = CNetUserListRequest.MODE.NORMAL;
				break;
			case REPORTMODE.ALLIANCE :
				s_Result.Mode = CNetUserListRequest.MODE.ALLIANCE;
				break;
			case REPORTMODE.DUEL :
				s_Result.Mode = CNetUserListRequest.MODE.DUEL;
				break;
			case REPORTMODE.RAID :
				s_Result.Mode = CNetUserListRequest.MODE.RAID;
				break;
			case REPORTMODE.DEBRIS_RAID :
				s_Result.Mode = CNetUserListRequest.MODE.DEBRIS_RAID;
				break;
			case REPORTMODE.TRIAL :
				s_Result.Mode = CNetUserListRequest.MODE.TRIAL;
				break;
		}
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}
	static public void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new CNetUserListRequest();
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}
