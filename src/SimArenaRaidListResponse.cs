/// <summary>
/// Converts an arena raid list reply dictionary into a SIM_ArenaRaidList stored in data. The
/// one-argument Parse reads the top-level fields and then passes each raid monster entry to the
/// monster overload, which in turn passes each contribution entry to the contributer overload.
/// Every scalar key is read with the indexer, so each one must be present; only the two nested
/// lists are optional.
/// </summary>
public class SimArenaRaidListResponse : CIResponse
{
	public SIM_ArenaRaidList data;
	
	public SimArenaRaidListResponse()
	{
		res_code = 0;
		error = string.Empty;
	}
	
	/// <summary>
	/// Fills a new contributer from one contribution entry; rank, user and num must all be present,
	/// or the indexer throws KeyNotFoundException.
	/// </summary>
	public void	Parse(System.Collections.Generic.Dictionary<string, object> dict,	out SIM_ArenaRaidList.SIM_RaidMonster.SIM_Contributer contributer)
	{
		contributer = new SIM_ArenaRaidList.SIM_RaidMonster.SIM_Contributer();
		contributer.rank = System.Convert.ToInt32(dict["rank"]);
		contributer.user = System.Convert.ToString(dict["user"]);
		contributer.num = System.Convert.ToInt64(dict["num"]);
	}

	public void Parse(System.Collections.Generic.Dictionary<string, object> dict, out SIM_ArenaRaidList.SIM_RaidMonster monster)
	{
		monster = new SIM_ArenaRaidList.SIM_RaidMonster();
		monster.uniq_id = System.Convert.ToInt64(dict["uniq_id"]);
		monster.boss_id = System.Convert.ToInt32(dict["boss_id"]);
		monster.boss_name = System.Convert.ToString(dict["boss_name"]);
		monster.level = System.Convert.ToInt32(dict["level"]);
		monster.type = System.Convert.ToInt32(dict["type"]);
		monster.is_debris = System.Convert.ToInt32(dict["is_debris"]);
		monster.atk_num = System.Convert.ToInt32(dict["atk_num"]);
		monster.atk_num_all = System.Convert.ToInt32(dict["atk_num_all"]);
		monster.monster_num = System.Convert.ToInt32(dict["monster_num"]);
		monster.monster_total = System.Convert.ToInt32(dict["monster_total"]);
		monster.discovery_user = System.Convert.ToString(dict["discovery_user"]);
		monster.feature = System.Convert.ToString(dict["feature"]);
		monster.contribute_title = System.Convert.ToString(dict["contribute_title"]);
		monster.time_limit = System.Convert.ToInt64(dict["time_limit"]);

		// When contributions is absent, monster.contributions is not assigned here; when present
		// it must be a List<object> whose elements are dictionaries.
		if (dict.ContainsKey("contributions") == true)
		{
			var list = dict["contributions"]    as System.Collections.Generic.List<object>;
			monster.contributions = new SIM_ArenaRaidList.SIM_RaidMonster.SIM_Contributer[list.Count];
			for (int i = 0; i < list.Count; ++i)
			{
				System.Collections.Generic.Dictionary<string, object> dict_sub = list[i] as System.Collections.Generic.Dictionary<string, object>;
				// Passing the array element as an out argument writes the parsed contributer
				// straight into slot i.
				Parse(dict_sub, out monster.contributions[i]);
			}
		}
	}

	/// <summary>
	/// Replaces data with a fresh object on every call, so nothing from an earlier parse is kept.
	/// </summary>
	public void	Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		data = new SIM_ArenaRaidList();
		data.is_regist = System.Convert.ToInt32(dict["is_regist"]);
		data.reload_tm = System.Convert.ToInt64(dict["reload_tm"]);
		data.page = System.Convert.ToInt32(dict["page"]);
		data.page_max = System.Convert.ToInt32(dict["page_max"]);
		data.remain = System.Convert.ToInt32(dict["remain"]);
		data.cp = System.Convert.ToInt32(dict["cp"]);
		data.cp_cost = System.Convert.ToInt32(dict["cp_cost"]);
		data.cp_remain = System.Convert.ToInt32(dict["cp_remain"]);
		data.raid_point = System.Convert.ToInt32(dict["raid_point"]);
		data.raid_point_total = System.Convert.ToInt32(dict["raid_point_total"]);
		// recover_tm is kept as a string, unlike reload_tm and server_tm, which are read as Int64.
		data.recover_tm = System.Convert.ToString(dict["recover_tm"]);
		data.server_tm = System.Convert.ToInt64(dict["server_tm"]);

		// As with contributions, a missing raid_monsters key leaves data.raid_monsters unassigned,
		// while an empty list yields a zero-length array.
		if (dict.ContainsKey("raid_monsters") == true)
		{
			var list = dict["raid_monsters"] as System.Collections.Generic.List<object>;
			data.raid_monsters = new SIM_ArenaRaidList.SIM_RaidMonster[list.Count];
			for (int i = 0; i < list.Count; ++i)
			{
				System.Collections.Generic.Dictionary<string, object> dict_sub = list[i] as System.Collections.Generic.Dictionary<string, object>;
				Parse(dict_sub, out data.raid_monsters[i]);
			}
		}
	}
}
