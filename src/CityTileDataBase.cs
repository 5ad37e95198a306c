/*
 * Holds the tile definition tables as two arrays, level and type, along with a few tile ID
 * constants and category values that can be compared against Type.category. There is no logic, and
 * both arrays stay null until they are assigned.
 */
using UnityEngine;

public class CityTileDataBase
{
	// タイルID.
	public const int FORTRESS = (int)AppDef.Tile.FORTRESS_01;
	public const int TRAINING_CENTER = TownTileTypeDef.MILITARY_ACADEMY_1;

	// タイルのカテゴリ(Type.category).
	public enum CATEGORY_TYPE
	{
		/// <summary>
		/// Type.category is declared as int, so these enum members must be cast to int before they
		/// are compared with it.
		/// </summary>
		FORTRESS = AppDef.TILE_CATEGORY.BASE,
		WALL = 3,
	}

	public class Level
	{
		public int id;
		public int level;
		public int time;
		public int wood;
		public int stone;
		public int iron;
		public long a_val;
		public long b_val;
	}

	public class Type
	{
		public enum CATEGORY
		{
			RESOURCE = 1,
		}

		public int id;
		public int category;
		public int size_w;
		public int size_h;
		public int height;
		public int castle_lev;
		public int university_lev;
		public int lev_max;
		public int lev_min;
		public int rebuild_after_tile;
		public int disp_order;
		public int icon;
		public int is_move;
		public int is_store;
		public int is_destroy;
		public int is_leave;
		public int is_touch;
		public int is_battle;
		public int[] build_max;
		public string model;
		public string name;
		public string message;
		public string annotation;
	}
	
	public CityTileDataBase.Level[] level;
	public CityTileDataBase.Type[] type;
}
