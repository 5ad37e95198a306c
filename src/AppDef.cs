/*
 * Holds app-wide constants with no state: the Unity layer indices, a default fade time, a fixed
 * colour palette, an input-lock duration, system font sizing, tutorial arrow offsets and the tile
 * category and ID enums. TILE_ID takes its values from TownTileTypeDef, so the two share the same
 * integers and convert by a plain cast.
 */
using UnityEngine;

public class AppDef
{
	//Layer
	public const int LAYER_Default = 0;
	/// <summary>
	/// Values run 0 to 31, one per Unity layer, so a layer's mask bit is 1 &lt;&lt; value; for
	/// example LAYER_GUI 13 gives 8192, and LAYER_SystemFont 31 is the highest bit an int can hold.
	/// </summary>
	public const int LAYER_TransparentFX = 1;
	public const int LAYER_IgnoreRaycast = 2;
	public const int LAYER_RESERVE_3 = 3;
	public const int LAYER_Water = 4;
	public const int LAYER_RESERVE_5 = 5;
	public const int LAYER_RESERVE_6 = 6;
	public const int LAYER_RESERVE_7 = 7;
	public const int LAYER_DebugText = 8;
	public const int LAYER_DebugObject = 9;
	public const int LAYER_Fade = 10;
	public const int LAYER_NoShadow = 11;
	public const int LAYER_BG = 12;
	public const int LAYER_GUI = 13;
	public const int LAYER_Character = 14;
	public const int LAYER_Yuka = 15;
	public const int LAYER_Sky = 16;
	public const int LAYER_RenderBG = 17;
	public const int LAYER_Camera = 18;
	public const int LAYER_CharaNoColli = 19;
	public const int LAYER_RESERVE_20 = 20;
	public const int LAYER_RESERVE_21 = 21;
	public const int LAYER_RESERVE_22 = 22;
	public const int LAYER_RESERVE_23 = 23;
	public const int LAYER_RESERVE_24 = 24;
	public const int LAYER_SceneLocal0 = 25;
	public const int LAYER_SceneLocal1 = 26;
	public const int LAYER_SceneLocal2 = 27;
	public const int LAYER_SceneLocal3 = 28;
	public const int LAYER_SceneLocal4 = 29;
	public const int LAYER_RESERVE_30 = 30;
	public const int LAYER_SystemFont = 31;

	public const float FADE_TIME_DEFAULT = 0.2f;

	//Color
	public static readonly Color32 COLOR_WHITE = new Color32(255, 255, 255, 255);
	/// <summary>
	/// Color32 channels run 0 to 255, and alpha 255 on every entry makes each colour fully opaque.
	/// </summary>
	public static readonly Color32 COLOR_GRAY = new Color32(169, 169, 169, 255);
	public static readonly Color32 COLOR_RED = new Color32(230, 0, 18, 255);		//#e60012　//赤
	public static readonly Color32 COLOR_GREEN = new Color32(32, 205, 32, 255);
	public static readonly Color32 COLOR_YELLOW = new Color32(255, 216, 0, 255);   //#ffd800 //Yellow
	public static readonly Color32 COLOR_AQUA = new Color32(71, 242, 238, 255);	//#47f2ee

	/// <summary>
	/// 入力無効時間(無期限). The lock is lifted by the window that set it.
	/// </summary>
	public const float MIN_INFINITE = float.MaxValue;

	//SystemFont
	public const int SYSTEM_CHARACTER_MARGIN = 2;
	public const int SYSTEM_CHARACTER_TEX_SIZE = 256;

	//Tutorial
	public const float TUTORIAL_ARROW_POSY_TILE = 40.0f;
	public const float TUTORIAL_ARROW_POSY_TAB = 40.0f;
	public const float TUTORIAL_ARROW_POSZ = -5.0f;

	/// <summary>
	/// 施設カテゴリ. CityBuild's own categories run FIELD = 4 to SYMBOL = 7.
	/// </summary>
	public enum TILE_CATEGORY
	{
		BASE = 0,
		DIGGING = 1,
	}
	/// <summary>
	/// TILE_CATEGORY defines only 0 and 1, so this bound of 8 is not a count of the enum's members;
	/// arrays or loops sized by it cover indices 0 to 7.
	/// </summary>
	public const int TILE_CATEGORY_MAX = 8;

	/// <summary>
	/// 施設タイルID (TownTileTypeDef の値). Second tiers step by 10 as in TownTileTypeDef.
	/// </summary>
	public enum TILE_ID
	{
		/// <summary>
		/// Each member equals the matching TownTileTypeDef constant, so changing a value there
		/// changes it here too.
		/// </summary>
		BASE = TownTileTypeDef.EMPTY,
		HEADQUARTERS = TownTileTypeDef.CASTLE_1,
		FORT = TownTileTypeDef.CASTLE_2,
		FORTRESS = TownTileTypeDef.CASTLE_3,
		WOOD_DIGGING = TownTileTypeDef.A_WOOD_1,
		STORN_DIGGING = TownTileTypeDef.A_STON_1,
		IRON_DIGGING = TownTileTypeDef.A_IRON_1,
		DORMITORY = TownTileTypeDef.WORKERS_HOUSE,
		RUINED_CASTLE = TownTileTypeDef.TREASURE_HUNTER_GUILD,
		CAMP = TownTileTypeDef.BONFIRE,
		TRADE = TownTileTypeDef.MARKET,
		BARRACKS = TownTileTypeDef.BARRACK_1,
		BARRACKS_2 = TownTileTypeDef.BARRACK_2,
		CATAPULT = TownTileTypeDef.BALLISTA,
		SWORD = TownTileTypeDef.SHRINE_OF_ATTACK,
		/// <summary>
		/// SWORD_2 and BOWGUN_2 are derived by adding 10 to their first-tier value rather than
		/// naming a constant of their own.
		/// </summary>
		SWORD_2 = TownTileTypeDef.SHRINE_OF_ATTACK + 10,
		BOWGUN = TownTileTypeDef.SHRINE_OF_DEFENSE,
		BOWGUN_2 = TownTileTypeDef.SHRINE_OF_DEFENSE + 10,
		PARTIE = TownTileTypeDef.GUILD_HALL,
	}

	/// <summary>
	/// フィールドのタイルID. The bases (拠点) are 6000 to 6400 in TownTileTypeDef.
	/// </summary>
	public enum Tile
	{
		/// <summary>
		/// This value is written out as a literal instead of coming from TownTileTypeDef, so it
		/// must be kept apart from that table's values by hand.
		/// </summary>
		FORTRESS_01 = 6500,
	}

}
