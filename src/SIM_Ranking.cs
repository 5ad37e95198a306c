/// <summary>
/// Declares ranking data: a common header with paging and captions, an event descriptor, and row
/// types for alliance, personal, defeat, event, nation, arena and raid rankings. SIM_Ranking
/// gathers the row types as arrays. Only fields and constants are defined here, and each
/// SIM_Ranking array stays null unless it is assigned.
/// </summary>
public class SIM_RankingEvent
{
	public int type;
	public string event_name;
	public string tab_name;
	public string caption_name;
	public string score_caption;
	public string caption_1;
	public string caption_2;
	public string caption_3;
}

public class SIM_RankingCommon
{
	public int blink_cursor_line;
	public int page;
	public string str_tm;

	public string name;
	public int res_code;
	public int page_max;
	public int type;
	public int is_event;
	public string tab_name;
	public string score_caption;
	public string caption_1;
	public string caption_2;
	public string caption_3;
	/// <summary>
	/// event is a reserved C# keyword, so a field cannot be named plain event without the @ prefix.
	/// </summary>
	public SIM_RankingEvent[] _event;
	public int my_nation;
}

public class SIM_RankingTypeAllianceData
{
	public int id;
	public int rank;
	public int group_num;
	public int level;
	public int dungeon_num;
	public string name;
	public long score;
	public int recruit_flg;
	public int member_num;
	public int type;
	public int nation;
}

public class SIM_RankingTypePersonalData
{
	public int population;
	public long total;
	public int id;
	public long defense;
	public int rank;
	public string name;
	public long attack;
	public int arena_award_grade;
	public int type;
	public int nation;
}

public class SIM_RankingTypePersonalDefeatData
{
	public int job_level;
	public int id;
	public int defeat;
	public int rank;
	public string name;
	public int job_id;
	public int type;
	public int nation;
}

public class SIM_RankingTypeEventData
{
	/// <summary>
	/// 行の種類 (type). 順位枠の絵柄は ALL_SERVER から順に 0～2
	/// </summary>
	public static class TYPE
	{
		/// <summary>
		/// Declaration order differs from value order here: ALL_SERVER is 2, NATION is 0 and
		/// COUNTRY is 1. Compare type against these names instead of assuming that a position in
		/// the list equals the value.
		/// </summary>
		public const int ALL_SERVER = 2;
		public const int NATION = 0;
		public const int COUNTRY = 1;
	}

	/// <summary>
	/// アリーナ上位ランク報酬 (arena_award_grade). アイコンの絵柄は GOLD から順に 0～3
	/// </summary>
	public static class ARENA_AWARD
	{
		/// <summary>
		/// NONE is 0, the default for an int field, so a row whose arena_award_grade was never set
		/// reads as NONE. PARTICIPATION, at 4, lies outside the GOLD to BRONZE range of 1 to 3.
		/// </summary>
		public const int NONE = 0;
		public const int GOLD = 1;
		public const int SILVER = 2;
		public const int BRONZE = 3;
		public const int PARTICIPATION = 4;
	}

	public int rank;
	public int id;
	public string name;
	public long score;
	public int value_1;
	public int value_2;
	public int value_3;
	public int arena_award_grade;
	public int type;
	public int nation;
}

public class SIM_RankingTypeNationData
{
	public int type;
	public int rank;
	public int id;
	public string name;
	public long score;
	public int player_num;
	public int alliance_num;
}

public class SIM_RankingTypeArenaData
{
	public int rank;
	public int id;
	public string name;
	public long duel_point;
	public int rank_last_week;
	public int rank_max;
	public int win_max;
}

public class SIM_RankingTypeRaidData
{
	public int rank;
	public int id;
	public string name;
	public long raid_point;
	public int rank_last_week;
	public int rank_max;
	public int win_max;
}

public class SIM_Ranking
{
	public SIM_RankingCommon ranking_common;
	public SIM_RankingTypeAllianceData[] ranking_alliance;
	public SIM_RankingTypePersonalData[] ranking_personal;
	public SIM_RankingTypePersonalDefeatData[] ranking_defeat;
	public SIM_RankingTypeEventData[] ranking_event;
	public SIM_RankingTypeNationData[] ranking_nation;
	public SIM_RankingTypeArenaData[] ranking_arena;
	public SIM_RankingTypeRaidData[] ranking_raid;
}
