/*
 * Declares the city data types: per-tile records, tile-type counts, boost entries, road bitmask
 * arrays, popup and account strings, and SIM_GotoCityData. SIM_GotoCityData gathers all of these,
 * together with times, levels and task arrays, into one container. TileTypeCount and
 * WorkersHouseBoost are the only types with behavior: each has a Clone that returns a shallow
 * copy.
 */
using UnityEngine;

public class SIM_CityTileData 
{
	public int x;
	public int y;
	public int tile;
	public int lev;
	public int item;
	public long uniq;
	public long t1;
	public long t2;
}

public class TileTypeCount
{
	public int id;
	public int count;
	public int count_max;

	/// <summary>
	/// MemberwiseClone copies the three int fields into a new object; the result is typed object,
	/// so callers must cast it back to TileTypeCount.
	/// </summary>
	public object Clone()
	{
		return base.MemberwiseClone();
	}
}

public class WorkersHouseBoost
{
	public int uniq_id;
	public int bonus_percent;
	public long end_tm;
	public int[] tile_uniq_ids;

	/// <summary>
	/// The copy is shallow: the clone shares the same tile_uniq_ids array, so writing an element
	/// through either instance changes both. Assigning a new array to one of them separates them.
	/// </summary>
	public object Clone()
	{
		return base.MemberwiseClone();
	}
}

public class SIM_CityRoad 
{
	/// <summary>
	/// Each ulong element holds 64 bits.
	/// </summary>
	public ulong[] roads;
	public ulong[] road_enable;
}

public class SIM_PopupMessageList
{
	public string msg1;
	public string msg2;
	public string msg3;
	public SIM_Monster monster;
	public SIM_Commander commander;
}

public class SIM_Nakamap
{
	public string user_ex_id;
	public string user_name;
	public string group_ex_id;
	public string group_name;
	public string encrypted_ex_id;
	public string iv;
}

public class SIM_GotoCityData
{
	public long server_tm;
	public long reload_time;
	public int field_id;
	public string field_name;
	public int field_type;
	public int lev;
	public int vari;
	public int castle_tile_level;
	public int university_tile_level;
	public int hp_now;
	public int hp_max;
    public int headcount_now;
    public int monster_max;
	public int build_sametime;
	public int build_reserve_free;
	public int build_reserve_cp;
	public int tutorial_mode;
	public int tutorial_val;
	public int final_area_flag;
    public SIM_CityValidSize valid_size;
	
	public TileTypeCount[] tile_type_count;
	public WorkersHouseBoost[] workers_house_boost;
	public SIM_CityRoad road;
	public SIM_ResourceData res;
	public SIM_QuestData quest;
	public SIM_SupportData support;
	public SIM_SkitData skit;
	public SIM_News news;
	public SIM_CityTileData[] tiles;
	public SIM_CityTaskBuild[] task_build;
	public SIM_CityTaskDestroy[] task_destroy;
	public SIM_CityTaskCreate[] task_create;
	public SIM_CityTaskSortie[] task_sortie;
	public SIM_CityTaskReturn[] task_return;
	public SIM_OtherCityTask[] other_town_task;
	public float[] support_build_bonus;
	public SupportCrystalBonus[] support_crystal_bonus;
	public SIM_PopupMessageList[] popup_message_list;
	public SIM_RecommendAlliance[] recommend_alliance;
	public SIM_InvitationAlliance[] invite_alliance;
	public SIM_Feed[] feed;
	public string commander_employment;
	public SIM_OfficerMessage officer_message;
}
