/*
 * Holds three records: a leave-reward record, an area record with position, size and required
 * items, and a release result with tile lists, task limits and a reload flag.
 */
using UnityEngine;

public class SIM_CityLeaveGetItem
{
	public int tile_id;
	public int tile_val;
	public int dp;
	public int wood;
	public int stone;
	public int iron;
	public int item;
	public int item_num;
}

public class SIM_CityArea
{
	//接続に必要なアイテムの最大数
	public const int NEED_ITEM_KIND_MAX = 3;
	//使いたいアイテムのチップID
	public static int[] USE_ITEM_ID = {1000,1001,1002};

	public int id;
	public int floor;
	public int x;
	public int y;
	public int w;
	public int h;
	public int[] need_item;
	public int monster_level;
	public int reward_cp;
}

public class SIM_CityTileLeave
{
	public TileTypeCount[] tile_release_list;
	public int[] tile_release_complete_list;
	public int task_complete;
	public int task_old_limit;
	public int task_new_limit;
	public int reload_flag;
}
