//----------------------------------------------------
// 街タイル種別定義
//----------------------------------------------------
public class TownTileTypeDef
{
	/// <summary>
	/// These are compile-time constants, so code that uses them embeds the number and has to be
	/// rebuilt when a value changes.
	/// </summary>
	public const int NONE = 0;
	public const int EMPTY = 100;

	// 自然
	public const int N_WOOD_1 = 1000;
	/// <summary>
	/// Each group takes its own band of thousands; variants of one kind step by 10, as in 1000 and
	/// 1010.
	/// </summary>
	public const int N_WOOD_2 = 1010;
	public const int N_STON_1 = 1100;
	public const int N_STON_2 = 1110;
	public const int N_IRON_1 = 1200;
	public const int N_IRON_2 = 1210;

	// 壁
	public const int WALL_1 = 2000;
	public const int WALL_2 = 2010;
	public const int WALL_3 = 2020;

	// 障害物
	public const int O_WITHERED_FOREST = 3000;
	/// <summary>
	/// Obstacles run from 3000 to 3100 in steps of 10, and 3050 is not assigned.
	/// </summary>
	public const int O_MONSTERS_LAIR = 3010;
	public const int O_COLLAPSED_MOUNTAIN = 3020;
	public const int O_DISUSED_MINE = 3030;
	public const int O_ANCIENT_BATTLEFIELD = 3040;
	public const int O_PRISON_CIVIL = 3060;
	public const int O_PRISON_ARMY = 3070;
	public const int O_PRISON_PRODUCT = 3080;
	public const int O_PRISON_CATAPULT = 3090;
	public const int O_PRISON_DEFENSE = 3100;

	// 城
	public const int CASTLE_1 = 5000;
	public const int CASTLE_2 = 5010;
	public const int CASTLE_3 = 5020;

	// 拠点
	public const int BASE_ARMY = 6000;
	/// <summary>
	/// Bases step by 100 per kind, from 6000 to 6400.
	/// </summary>
	public const int BASE_CATAPULT = 6100;
	public const int BASE_PRODUCT = 6200;
	public const int BASE_SEARCH = 6300;
	public const int BASE_DEFENSE = 6400;

	// 施設
	public const int ROAD = 10000;
	/// <summary>
	/// Facilities start at 10000. Each kind takes a multiple of 100, and its levels add 10, as in
	/// 10100, 10110 and 10120.
	/// </summary>
	public const int A_WOOD_1 = 10100;
	public const int A_WOOD_2 = 10110;
	public const int A_WOOD_3 = 10120;
	public const int A_STON_1 = 10200;
	public const int A_STON_2 = 10210;
	public const int A_STON_3 = 10220;
	public const int A_IRON_1 = 10300;
	public const int A_IRON_2 = 10310;
	public const int A_IRON_3 = 10320;
	public const int STORAGE_1 = 10400;
	public const int STORAGE_2 = 10410;
	public const int UNIVERSITY = 10500;
	public const int WORKERS_HOUSE = 10600;
	public const int PUB = 10700;
	public const int TREASURE_HUNTER_GUILD = 10800;
	public const int PUBLIC_WORKS = 10900;
	public const int SHOP_1 = 11000;
	public const int SHOP_2 = 11010;
	public const int HOUSE_1 = 11100;
	public const int HOUSE_2 = 11110;
	public const int SUPPLY_STATION = 11200;
	public const int BONFIRE = 11300;
	public const int WELL = 11400;
	public const int MARKET = 11500;
	public const int APARTMENT_A = 11600;
	public const int APARTMENT_B = 11610;
	public const int APARTMENT_C = 11620;

	// 軍事施設
	public const int MILITARY_ACADEMY_1 = 20000;
	/// <summary>
	/// Military facilities start at 20000. Some research kinds sit 10 above another kind, as
	/// RESEARCH_CRYPTID 20510 does next to RESEARCH_BEAST 20500, so grouping by hundreds does not
	/// keep them apart.
	/// </summary>
	public const int MILITARY_ACADEMY_2 = 20100;
	public const int SUMMON_TOWER = 20200;
	public const int BARRACK_1 = 20300;
	public const int BARRACK_2 = 20310;
	public const int RESEARCH_INSECT = 20400;
	public const int RESEARCH_BEAST = 20500;
	public const int RESEARCH_DEMIHUMAN = 20600;
	public const int RESEARCH_UNDEAD = 20700;
	public const int RESEARCH_SPIRIT = 20800;
	public const int BLACKSMITH = 20900;
	public const int RESEARCH_CRYPTID = 20510;
	public const int RESEARCH_GIANT = 20610;
	public const int RESEARCH_DEVIL = 20710;
	public const int RESEARCH_DRAGON = 20810;
	public const int HOSPITAL = 21100;
	public const int ORB_UNIT = 21200;
	public const int BALLISTA = 21300;
	public const int WATCHTOWER = 21400;
	public const int ARCHIVE_OF_FOLKLORE = 21500;

	// 特殊施設
	public const int GUILD_HALL = 31200;
	/// <summary>
	/// Special facilities are declared out of numeric order, spanning 30000 to 31400, so any lookup
	/// should go by value rather than by declaration order.
	/// </summary>
	public const int SYMBOL_FLAG = 31000;
	public const int SHRINE_OF_DEFENSE = 30200;
	public const int SHRINE_OF_ATTACK = 30300;
	public const int STATUE_OF_HERO = 30000;
	public const int GRAVEYARD = 30800;
	public const int WASTE_RECYCLER = 30900;
	public const int FOUNTAIN_OF_MYSTERY = 31100;
	public const int SHRINE_OF_FERTILITY = 31300;
	public const int SHRINE_OF_WIND = 31400;
}
