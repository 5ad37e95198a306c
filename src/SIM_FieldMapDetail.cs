/*
 * Groups the values for one field-map entry: name, type and level numbers, position, int flags,
 * fortress counts and timestamps, a Position and a LandInfo. It uses the same road, tile and size
 * types as SIM_GotoCityData, and its reference fields start null.
 */
using UnityEngine;

public class SIM_FieldMapDetail
{
	/// <summary>
	/// Position is a struct, so ruins_hint is copied by value on assignment and is never null; its
	/// default is tx = 0, ty = 0.
	/// </summary>
	public struct Position
	{
		public int tx;
		public int ty;
	}

	/// <summary>
	/// The three name strings start as empty strings, so on a new instance they are non-null until
	/// overwritten.
	/// </summary>
	public class LandInfo
	{
		public int user_id;
		public string user_name = string.Empty;
		public int alliance_id;
		public string alliance_name = string.Empty;
		public int parent_id;
		public string parent_name = string.Empty;
		public int hp;
		public int hp_max;
	}
	
	public string field_name;
	public int type;
	public int sub_type;
	public int lev;
	public int vari;
	public int field_x;
	public int field_y;
	public int fortress_max;
	public int fortress_remain;

	public int is_sortie;
	public int is_maneuver;
	public int is_reinforcement;
	public int is_fortress_build;
	public int is_fortress_destroy;
	public int is_land_remove;
	public int is_town_operate;
	public int is_now_fortress_build;
	public int is_now_fortress_destroy;
	public int is_now_land_remove;
	
	public TileTypeCount[] fortress_build;
	public long fortress_build_tm;
	public long fortress_destroy_tm;
	public long land_remove_tm;
	public SIM_FieldMapDetail.Position ruins_hint;
	public SIM_FieldMapDetail.LandInfo land_info;
	
	public SIM_CityRoad road;
	public SIM_CityTileData[] tiles;
    public SIM_CityValidSize valid_size;
}
