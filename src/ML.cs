/// <summary>
/// 文字列ID. The code gives no number for these: they are numbered in order after MLTable.ID's.
/// </summary>
public class ML
{
	/// <summary>
	/// The constants here, in the nested classes and in the enum, run without a gap from 3502 to
	/// 3562. There is one id per constant in file order, so no two share a value.
	/// </summary>
	public const ushort TITLE_MON_GEN = 3502;
	public const ushort TITLE_DEPARTURE = 3503;
	public const ushort MENU_TIME_UNIT_NAME_ID = 3504;
	public const ushort TIME_WAITING_NUM_DISPATCH = 3505;
	public const ushort TIME_WAITING_NUM_RETURN = 3506;

	// レポート
	public class String
	{
		/// <summary>
		/// Report ids continue at 3507, right after TIME_WAITING_NUM_RETURN (3506).
		/// </summary>
		public const ushort REPORT_TITLE_ALL = 3507;
		public const ushort REPORT_TITLE_ATTACK = 3508;
		public const ushort REPORT_TITLE_DEFENSE = 3509;
		public const ushort REPORT_TITLE_OTHERS = 3510;
		public const ushort REPORT_TITLE_ARENA_DUEL = 3511;
		public const ushort REPORT_TITLE_ARENA_RAID = 3512;
		public const ushort REPORT_TITLE_ARENA_TRIAL = 3513;
		public const ushort REPORT_TITLE_ARENA_DEBRIS_RAID = 3514;
		public const ushort REPORT_NO_REPORT = 3515;
		public const ushort REPORT_NO_ALLIANCE_REPORT = 3516;
		public const ushort REPORT_TUTORIAL_MESSAGE = 3517;
		public const ushort REPORT_ALLIANCE = 3518;
		public const ushort REPORT_NORMAL = 3519;
	}

	// 街
	public class City
	{
		/// <summary>
		/// City ids pick up at 3520, after REPORT_NORMAL (3519).
		/// </summary>
		public const ushort DETAIL001 = 3520;
		public const ushort DETAIL015 = 3521;
		public const ushort DETAIL016 = 3522;
		public const ushort DETAIL018 = 3523;
		public const ushort STATION001 = 3524;
		public const ushort FORTRESS_LV1 = 3525;
		public const ushort HEADER_DEMOLITION = 3526;
		public const ushort CONDITION_SHORTAGE_CASTLE = 3527;
		public const ushort CONDITION_SHORTAGE_CASTLE_APPEAR = 3528;
		public const ushort CONDITION_SHORTAGE_CASTLE_APPEAR_OPTION = 3529;
	}

	// マスターテキスト
	public class MASTER_TEXT
	{
		/// <summary>
		/// Fourteen ids, 3530 to 3543.
		/// </summary>
		public const ushort EMPLOY_STATE_DETACHED = 3530;
		public const ushort EMPLOY_STATE_POSSIBLE_US = 3531;
		public const ushort EMPLOY_NEED_LEVEL = 3532;
		public const ushort EMPLOY_STATE_EXPIRATION_DATE_2_US = 3533;
		public const ushort ARMY_GENERATION_STATE_1_US = 3534;
		public const ushort ARMY_GENERATION_STATE_2_US = 3535;
		public const ushort SHOP_PREPARAR_SELECT_1 = 3536;
		public const ushort COMMANDER_LEVEL_UP_US = 3537;
		public const ushort COMMANDER_STATE_DISPLAY_RELEASE_US = 3538;
		public const ushort LEVEL_VALUE_1_US = 3539;
		public const ushort RARITY_STATE_MINUS_US = 3540;
		public const ushort RARITY_STATE_COMMON_US = 3541;
		public const ushort RARITY_STATE_RARE_US = 3542;
		public const ushort RARITY_STATE_GOLD_US = 3543;
	}

	// メッセージ
	public class Message
	{
		/// <summary>
		/// Three ids, 3544 to 3546.
		/// </summary>
		public const ushort MENU_SEA_DETAIL_WITH_HOWMANY_ARG = 3544;
		public const ushort POLE_WARNING = 3545;
		public const ushort SHOP_PRESENT_DELETE = 3546;
	}

	// プロフィール
	public class profiletop
	{
		/// <summary>
		/// The lower-case names stand as they are; there are six ids, 3547 to 3552.
		/// </summary>
		public const ushort territory_gildhall = 3547;
		public const ushort territory_garden = 3548;
		public const ushort territory_wood = 3549;
		public const ushort territory_stone = 3550;
		public const ushort territory_iron = 3551;
		public const ushort territory_town = 3552;
	}

	// 言語名
	public enum SupportCommonTableID : ushort
	{
		/// <summary>
		/// Unlike the const fields above, these are enum members with ushort as the underlying
		/// type, so they need a cast wherever a number is wanted.
		/// </summary>
		LANG_UNKNOWN = 3553,
		/// <summary>
		/// LANG_JP to LANG_KO follow the order of LangSupport's constants. So LANG_JP plus a
		/// LangSupport value gives that language's name id: FRANCE (3) gives 3557.
		/// </summary>
		LANG_JP = 3554,
		LANG_US = 3555,
		LANG_LA = 3556,
		LANG_FRANCE = 3557,
		LANG_ITALIA = 3558,
		LANG_GERMANY = 3559,
		LANG_RUSSIA = 3560,
		LANG_PORTUGAL = 3561,
		LANG_KO = 3562,
	}

	/// <summary>
	/// 同盟の役職ID, in the order of their icons.
	/// </summary>
	public class AllianceTable
	{
		/// <summary>
		/// These are int values counted from 0, job_common 0 to job_nobunaga 4, and lie outside the
		/// string id run.
		/// </summary>
		public const int job_common = 0;
		public const int job_military = 1;
		public const int job_succession = 2;
		public const int job_shogun = 3;
		public const int job_nobunaga = 4;
	}
}
