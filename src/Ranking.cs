/*
 * Builds ranking requests for the server and turns their JSON replies into SIM_Ranking data. Two
 * static settings, Mode and Nation, are shared by every caller and are read only when a request is
 * built, so they must be set first: Mode picks the endpoint through getURL, and Nation goes into
 * the form through getForm. Replies go through Parse, which checks the result code, fills the
 * common header and then fills one row array chosen by the reply's type. CRankingPrefetch sets
 * Mode from the arena transition, sends the request with an empty form and keeps the last parsed
 * or error response in s_Result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankingNetAccessScript
{
	/// <summary>
	/// The constructor starts with res_code 0, an empty error and a new SIM_Ranking, so parseField
	/// can write into m_data without null checks.
	/// </summary>
	public class RankingResponse : CIResponse
	{
		public SIM_Ranking m_data = null;

		public RankingResponse()
			: base()
		{
			res_code = 0;
			error = string.Empty;
			m_data = new SIM_Ranking();
		}
	}

	public enum MODE
	{
		NORMAL, // 通常
		ARENA, // 決闘
		RAID
	}
	/// <summary>
	/// Shared by every request and read only when a URL is built, so changing it later does not
	/// affect requests already created.
	/// </summary>
	protected static MODE m_Mode = MODE.NORMAL;

	public enum NATION_MODE
	{
		ALL,
		NATION
	}
	/// <summary>
	/// Read by getForm on each call that has a non-negative type; ALL sends nation_type 0 and
	/// NATION sends 1.
	/// </summary>
	protected static NATION_MODE m_Nation = NATION_MODE.ALL;

	public static string parsekey = string.Empty;

	public static MODE Mode
	{
		set { m_Mode = value; }
		get { return (m_Mode); }
	}

	public static NATION_MODE Nation
	{
		set { m_Nation = value; }
		get { return (m_Nation); }
	}

	/// <summary>
	/// Sends no fields: the URL comes from the current Mode, the form is empty and no error
	/// delegate is passed.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string stURL = getURL();
		WWWForm dataForm = getForm();

		ServerWebRequest webRequest = new ServerWebRequest(stURL, dataForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimRankingList, isTerminator, null, false);
		return (webRequest);
	}

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, 
		ServerWebRequest.ErrorDelegate edlgt)
	{
		string stURL = getURL();
		WWWForm dataForm = getForm();

		ServerWebRequest webRequest = new ServerWebRequest(stURL, dataForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimRankingList, isTerminator, edlgt, false);
		return (webRequest);
	}

	/// <summary>
	/// This is the only overload that sends query fields. A force_mode of 1 or 2 picks the arena or
	/// raid endpoint whatever Mode is; any other value, such as the default -1, falls back to Mode.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, 
		ServerWebRequest.ErrorDelegate edlgt, int type, int page, string name = "", int force_mode = -1)
	{
		string stURL = getURL(force_mode);
		WWWForm dataForm = getForm(type, page, name);

		ServerWebRequest webRequest = new ServerWebRequest(stURL, dataForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimRankingList, isTerminator, edlgt, false);

		return (webRequest);
	}

	/// <summary>
	/// NORMAL maps to Ranking.do, RAID to RaidArenaRanking.do, and ARENA, the only remaining value,
	/// to ArenaRanking.do.
	/// </summary>
	protected static string getActionName()
	{
		if(m_Mode == MODE.NORMAL)
			return "Ranking.do";
		else
		{
			if(m_Mode == MODE.RAID)
				return "RaidArenaRanking.do";
			else
				return "ArenaRanking.do";
		}
	}

	/// <summary>
	/// Example: force_mode -1 with Mode set to RAID gives stBaseURL plus "RaidArenaRanking.do",
	/// while force_mode 1 gives the arena page even when Mode is NORMAL.
	/// </summary>
	protected static string getURL(int force_mode = -1)
	{
		string stURL;
		if(force_mode == 1)
			stURL = ServerComWork.stBaseURL + "ArenaRanking.do";
		else if(force_mode == 2)
			stURL = ServerComWork.stBaseURL + "RaidArenaRanking.do";
		else
			stURL = ServerComWork.stBaseURL + getActionName();

		return (stURL);
	}

	protected static WWWForm getForm()
	{
		WWWForm form	= new WWWForm();

		return (form);
	}

	protected static WWWForm getForm(int type, int page, string name)
	{
		WWWForm form = new WWWForm();

		// A negative type leaves the form empty, so page, name and nation_type are sent only
		// together with a type. For example, type 1, page 0 and an empty name send just type "1"
		// and nation_type.
		if (type >= 0)
		{
			form.AddField("type", type.ToString());

			if (page >= 1)
				form.AddField("page", page);

			if (name != string.Empty)
				form.AddField("name", name);

			int nation = 0;
			switch (Nation)
			{
			// Any NATION_MODE value other than NATION is treated like ALL and sends 0.
			default:
			case NATION_MODE.ALL:
				nation = 0;
				break;
			case NATION_MODE.NATION:
				nation = 1;
				break;
			}
			form.AddField("nation_type", nation);
		}

		return (form);
	}

	/// <summary>
	/// Any exception while parsing or filling becomes res_code 1 with the generic unknown-error
	/// message, so a missing key or a bad number never reaches the caller. When CheckResultCode
	/// returns nonzero, resp is returned without the ranking fields being read.
	/// </summary>
	public static void Parse(string jstr, RankingResponse resp)
	{
		try
		{
			ServerSimpleJSON p = new ServerSimpleJSON(jstr, true);
			Dictionary<string, object> dict = p.parse();
			if (ServerUtility.CheckResultCode(dict, resp) != 0)
				return;

			parseField(dict, resp);
		}
		catch (Exception)
		{
			resp.res_code = 1;
			resp.error = ServerConst.GetUnknownErrorMessage();
		}
	}

	/// <summary>
	/// Unlike the string overload, this one has no try block and no result-code check, so a missing
	/// key or a bad value throws to the caller.
	/// </summary>
	public static void Parse(Dictionary<string, object> dict, RankingResponse resp)
	{
		parseField(dict, resp);
	}

	/// <summary>
	/// Every key is required; a missing one makes the dictionary indexer throw
	/// KeyNotFoundException.
	/// </summary>
	protected static void parseField(Dictionary<string, object> dict, out SIM_RankingEvent _event)
	{
		_event = new SIM_RankingEvent();

		_event.type = Convert.ToInt32(dict["type"]);

		_event.event_name = Convert.ToString(dict["event_name"]);
		_event.tab_name = Convert.ToString(dict["tab_name"]);
		_event.caption_name = Convert.ToString(dict["caption_name"]);
		_event.score_caption = Convert.ToString(dict["score_caption"]);
		_event.caption_1 = Convert.ToString(dict["caption_1"]);
		_event.caption_2 = Convert.ToString(dict["caption_2"]);
		_event.caption_3 = Convert.ToString(dict["caption_3"]);
	}

	/// <summary>
	/// Fills ranking_common from the top level, then picks exactly one row array by the reply's
	/// type and leaves the other arrays unassigned. The "ranking" key is required even when there
	/// are no rows; an empty list gives a zero-length array.
	/// </summary>
	protected static void parseField(Dictionary<string, object> dict, RankingResponse resp)
	{
		resp.m_data.ranking_common = new SIM_RankingCommon();
		SIM_RankingCommon common = resp.m_data.ranking_common;

		common.blink_cursor_line = Convert.ToInt32(dict["blink_cursor_line"]);
		common.page = Convert.ToInt32(dict["page"]);
		common.str_tm = Convert.ToString(dict["str_tm"]);
		common.name = Convert.ToString(dict["name"]);
		common.res_code = Convert.ToInt32(dict["res_code"]);
		common.page_max = Convert.ToInt32(dict["page_max"]);
		common.type = Convert.ToInt32(dict["type"]);
		// is_event is optional and counts as 0 when absent. The caption fields are read only when
		// it equals 1, and in that case they must exist.
		common.is_event = (dict.ContainsKey("is_event")) ? Convert.ToInt32(dict["is_event"]) : 0;

		if (common.is_event == 1)
		{
			common.tab_name = Convert.ToString(dict["tab_name"]);
			common.score_caption = Convert.ToString(dict["score_caption"]);
			common.caption_1 = Convert.ToString(dict["caption_1"]);
			common.caption_2 = Convert.ToString(dict["caption_2"]);
			common.caption_3 = Convert.ToString(dict["caption_3"]);
		}

		// The event list is optional; when the key is absent or the value is not a list, _event is
		// not assigned. Each element is parsed into its matching slot through the out overload.
		List<object> simevent = dict.ContainsKey("event") ? dict["event"] as List<object> : null;
		if (simevent != null)
		{
			common._event = new SIM_RankingEvent[simevent.Count];
			for (int i = 0; i < simevent.Count; i++)
			{
				parseField(simevent[i] as Dictionary<string, object>, out common._event[i]);
			}
		}

		common.my_nation = (dict.ContainsKey("my_nation")) ? Convert.ToInt32(dict["my_nation"]) : 0;

		List<object> l = dict["ranking"] as List<object>;
		int rankingBufLen = l.Count;
		// Dispatch by type: 0 goes to alliance rows, 1 to 3 to personal rows, 4 to defeat rows, 10
		// to nation rows, 6 and 7 to arena rows, and 11 and 12 to raid rows. Any other value, such
		// as 5 or 8, lands in the event branch.
		if (resp.m_data.ranking_common.type == 0)
		{
			resp.m_data.ranking_alliance = new SIM_RankingTypeAllianceData[rankingBufLen];
			for (int i = 0; i < rankingBufLen; i++)
			{
				Dictionary<string, object> src = l[i] as Dictionary<string, object>;
				resp.m_data.ranking_alliance[i] = new SIM_RankingTypeAllianceData();
				parseField(src, resp.m_data.ranking_alliance[i]);
			}
		}
		else if (resp.m_data.ranking_common.type == 1 || resp.m_data.ranking_common.type == 2 || resp.m_data.ranking_common.type == 3)
		{
			resp.m_data.ranking_personal = new SIM_RankingTypePersonalData[rankingBufLen];
			for (int i = 0; i < rankingBufLen; i++)
			{
				Dictionary<string, object> src = l[i] as Dictionary<string, object>;
				resp.m_data.ranking_personal[i] = new SIM_RankingTypePersonalData();
				parseField(src, resp.m_data.ranking_personal[i]);
			}
		}
		else if (resp.m_data.ranking_common.type == 4)
		{
			resp.m_data.ranking_defeat = new SIM_RankingTypePersonalDefeatData[rankingBufLen];
			for (int i = 0; i < rankingBufLen; i++)
			{
				Dictionary<string, object> src = l[i] as Dictionary<string, object>;
				resp.m_data.ranking_defeat[i] = new SIM_RankingTypePersonalDefeatData();
				parseField(src, resp.m_data.ranking_defeat[i]);
			}
		}
		else if (resp.m_data.ranking_common.type == 10)
		{
			resp.m_data.ranking_nation = new SIM_RankingTypeNationData[rankingBufLen];
			for (int i = 0; i < rankingBufLen; i++)
			{
				Dictionary<string, object> src = l[i] as Dictionary<string, object>;
				resp.m_data.ranking_nation[i] = new SIM_RankingTypeNationData();
				parseField(src, resp.m_data.ranking_nation[i]);
			}
		}
		else if (resp.m_data.ranking_common.type == 6 || resp.m_data.ranking_common.type == 7)
		{
			resp.m_data.ranking_arena = new SIM_RankingTypeArenaData[rankingBufLen];
			for (int i = 0; i < rankingBufLen; i++)
			{
				Dictionary<string, object> src = l[i] as Dictionary<string, object>;
				resp.m_data.ranking_arena[i] = new SIM_RankingTypeArenaData();
				parseField(src, resp.m_data.ranking_arena[i]);
			}
		}
		else if (resp.m_data.ranking_common.type == 11 || resp.m_data.ranking_common.type == 12)
		{
			resp.m_data.ranking_raid = new SIM_RankingTypeRaidData[rankingBufLen];
			for (int i = 0; i < rankingBufLen; i++)
			{
				Dictionary<string, object> src = l[i] as Dictionary<string, object>;
				resp.m_data.ranking_raid[i] = new SIM_RankingTypeRaidData();
				parseField(src, resp.m_data.ranking_raid[i]);
			}
		}
		else
		{
			resp.m_data.ranking_event = new SIM_RankingTypeEventData[rankingBufLen];
			for (int i = 0; i < rankingBufLen; i++)
			{
				Dictionary<string, object> src = l[i] as Dictionary<string, object>;
				resp.m_data.ranking_event[i] = new SIM_RankingTypeEventData();
				parseField(src, resp.m_data.ranking_event[i]);
			}
		}
	}

	/// <summary>
	/// score is read as a 64-bit value and the other numbers as 32-bit; every listed key must be
	/// present.
	/// </summary>
	protected static void parseField(Dictionary<string, object> src, SIM_RankingTypeAllianceData dst)
	{
		dst.id = Convert.ToInt32(src["id"]);
		dst.rank = Convert.ToInt32(src["rank"]);
		dst.group_num = Convert.ToInt32(src["group_num"]);
		dst.level = Convert.ToInt32(src["level"]);
		dst.dungeon_num = Convert.ToInt32(src["dungeon_num"]);
		dst.name = Convert.ToString(src["name"]);
		dst.score = Convert.ToInt64(src["score"]);
		dst.recruit_flg = Convert.ToInt32(src["recruit_flg"]);
		dst.member_num = Convert.ToInt32(src["member_num"]);
		dst.type = Convert.ToInt32(src["type"]);
		dst.nation = Convert.ToInt32(src["nation"]);
	}

	/// <summary>
	/// total, defense and attack are read as 64-bit values; every key, including arena_award_grade,
	/// must be present.
	/// </summary>
	protected static void parseField(Dictionary<string, object> src, SIM_RankingTypePersonalData dst)
	{
		dst.population = Convert.ToInt32(src["population"]);
		dst.total = Convert.ToInt64(src["total"]);
		dst.id = Convert.ToInt32(src["id"]);
		dst.defense = Convert.ToInt64(src["defense"]);
		dst.rank = Convert.ToInt32(src["rank"]);
		dst.name = Convert.ToString(src["name"]);
		dst.attack = Convert.ToInt64(src["attack"]);
		dst.arena_award_grade = Convert.ToInt32(src["arena_award_grade"]);
		dst.type = Convert.ToInt32(src["type"]);
		dst.nation = Convert.ToInt32(src["nation"]);
	}

	protected static void parseField(Dictionary<string, object> src, SIM_RankingTypeNationData dst)
	{
		dst.type = Convert.ToInt32(src["type"]);
		dst.rank = Convert.ToInt32(src["rank"]);
		dst.id = Convert.ToInt32(src["id"]);
		dst.name = Convert.ToString(src["name"]);
		dst.score = Convert.ToInt64(src["score"]);
		dst.player_num = Convert.ToInt32(src["player_num"]);
		dst.alliance_num = Convert.ToInt32(src["alliance_num"]);
	}

	protected static void parseField(Dictionary<string, object> src, SIM_RankingTypePersonalDefeatData dst)
	{
	}

	protected static void parseField(Dictionary<string, object> src, SIM_RankingTypeEventData dst)
	{
		dst.rank = Convert.ToInt32(src["rank"]);
		dst.id = Convert.ToInt32(src["id"]);
		dst.name = Convert.ToString(src["name"]);
		dst.score = Convert.ToInt64(src["score"]);
		dst.value_1 = Convert.ToInt32(src["value_1"]);
		dst.value_2 = Convert.ToInt32(src["value_2"]);
		dst.value_3 = Convert.ToInt32(src["value_3"]);

		// This is the only optional key in an event row and counts as 0 when absent; every other
		// key must be present.
		dst.arena_award_grade = src.ContainsKey("arena_award_grade") ? Convert.ToInt32(src["arena_award_grade"]) : 0;

		dst.type = Convert.ToInt32(src["type"]);
		dst.nation = Convert.ToInt32(src["nation"]);
	}

	protected static void parseField(Dictionary<string, object> src, SIM_RankingTypeArenaData dst)
	{
		dst.rank = Convert.ToInt32(src["rank"]);
		dst.id = Convert.ToInt32(src["id"]);
		dst.name = Convert.ToString(src["name"]);
		dst.duel_point = Convert.ToInt64(src["duel_point"]);
		dst.rank_last_week = Convert.ToInt32(src["rank_last_week"]);
		dst.rank_max = Convert.ToInt32(src["rank_max"]);
		dst.win_max = Convert.ToInt32(src["win_max"]);
	}

	protected static void parseField(Dictionary<string, object> src, SIM_RankingTypeRaidData dst)
	{
		dst.rank = Convert.ToInt32(src["rank"]);
		dst.id = Convert.ToInt32(src["id"]);
		dst.name = Convert.ToString(src["name"]);
		// The raid points come from the "raid_score" key.
		dst.raid_point = Convert.ToInt64(src["raid_score"]);
		dst.rank_last_week = Convert.ToInt32(src["rank_last_week"]);
		dst.rank_max = Convert.ToInt32(src["rank_max"]);
		dst.win_max = Convert.ToInt32(src["win_max"]);
	}
}

/// <summary>
/// Holds the latest ranking result in s_Result. Each Parse or Error call replaces it with a new
/// response, and Reset sets it back to null.
/// </summary>
public static class CRankingPrefetch
{
	public static RankingNetAccessScript.RankingResponse s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	/// <summary>
	/// Chooses Mode from the current arena transition: Raid gives RAID, None gives NORMAL and any
	/// other value gives ARENA. The transition that was read is written back unchanged. The request
	/// uses the empty-form overload with isTerminator true, so no type, page or nation is sent.
	/// </summary>
	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		AppGlobal.ArenaTransition tr = AppGlobal.GetArenaTransition();
		if(tr == AppGlobal.ArenaTransition.Raid)
		{
			AppGlobal.SetArenaTransition(tr);
			RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.RAID;
		}
		else if(tr != AppGlobal.ArenaTransition.None)
		{
			AppGlobal.SetArenaTransition(tr);
			RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.ARENA;
		}
		else
			RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.NORMAL;
		return (RankingNetAccessScript.callDelegate(true, RecvWebResponseRoot));
	}

	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		s_Result = new RankingNetAccessScript.RankingResponse();
		RankingNetAccessScript.Parse(dict, s_Result);

		return (s_Result);
	}

	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		// isFatal gives res_code -1, otherwise 1, with the generic unknown-error message either
		// way.
		s_Result = new RankingNetAccessScript.RankingResponse();
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}
