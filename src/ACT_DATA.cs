//*? Actから参照するdefine

//----------------------------------------
//	アイテム
//----------------------------------------
/*==========================================================================*/
//	宝箱ランク
/*==========================================================================*/
public enum ACT_TREASURE_TYPE : sbyte
{
	/// <summary>
	/// NONE is 0, so a default-initialized value means no rank; LV_1 to LV_3 are 1 to 3, and MAX is
	/// 4, one past the last rank.
	/// </summary>
	NONE = 0,
	LV_1,
	LV_2,
	LV_3,
	MAX,

};

//----------------------------------------
//	プレイヤー
//----------------------------------------
/*==========================================================================*/
//	タワー行動
/*==========================================================================*/
public enum ACT_TOWER : int
{
	/// <summary>
	/// NONE is -1, not 0, so a default-initialized field reads as TOWER_1_LV1, not NONE.
	/// </summary>
	NONE = -1,
	/// <summary>
	/// For towers 1 to 7, value = (tower - 1) * 3 + (level - 1); for example, TOWER_5_LV2 = 4 * 3 +
	/// 1 = 13.
	/// </summary>
	TOWER_1_LV1 = 0,
	TOWER_1_LV2,
	TOWER_1_LV3,
	TOWER_2_LV1,
	TOWER_2_LV2,
	TOWER_2_LV3,
	TOWER_3_LV1,
	TOWER_3_LV2,
	TOWER_3_LV3,
	TOWER_4_LV1,
	TOWER_4_LV2,
	TOWER_4_LV3,
	TOWER_5_LV1,
	TOWER_5_LV2,
	TOWER_5_LV3,
	TOWER_6_LV1,
	TOWER_6_LV2,
	TOWER_6_LV3,
	TOWER_7_LV1,
	TOWER_7_LV2,
	TOWER_7_LV3,
	/// <summary>
	/// From here on, entries no longer come in threes: TOWER_8_LV3 is 21 and TOWER_0_LV1 is 22, so
	/// the formula above does not hold.
	/// </summary>
	TOWER_8_LV3,
	TOWER_0_LV1,
	TOWER_0_LV2,
	TOWER_NGZ_LV1,
	TOWER_NGZ_LV2,
	TOWER_NGZ_LV3,
	SEARCH_ALL,

	/// <summary>
	/// MAX is 28, the number of entries counted from 0, with NONE excluded.
	/// </summary>
	MAX,
};


//*? PL用の汎用データセット
public enum ATK_PL_HANYOU : int
{
	/// <summary>
	/// The indices are explicit, 0 to 4, and each name matches a field of ActEvent_ATTACK.
	/// </summary>
	HP_STATE		= 0,
	PAD_ROT_NUTRAL	= 1,
	TGT_CHARA_TYPE	= 2,
	TGT_CHARA_IDX	= 3,
	TGT_CHARA_NODE	= 4,
};


//*? ENEMY用の汎用データセット
public enum ATK_EN_HANYOU : int
{
	HP_STATE		= 0,
};

public enum ATK_ENB_HANYOU : int
{
	/// <summary>
	/// Slots 0 and 1 are common, while 2 and 3 carry several names each (for example,
	/// GLIZM_GUARD_LOOP, DULLA_OUT_ATK and LOCK_THINK_PLAYER are all 2), so a slot's meaning
	/// depends on the reader; one switch cannot list two names with equal values, and ToString may
	/// return either one.
	/// </summary>
	HP_STATE			= 0,
	HP_STATE_MOT_STATE	= 1,

	GLIZM_GUARD_LOOP	= 2,
	GLIZM_GUARD_ATK_COUNT	= 3,

	GLIZM_GUARD_ATK_TYPE	= 4,

	DULLA_OUT_ATK			= 2,
	DULLA_OUT_POS_IDX		= 3,

	LOCK_THINK_PLAYER		= 2,

	TITAN_PHASE_CHARGE		= 3,
}

/*==========================================================================*/
//	キャラがタワー上のクエストに持つパラメータ用define
/*==========================================================================*/
public enum ACT_YUKA_TYPE : int
{
	DOKU		= 0,
	MAGUMA		= 1,

	MAX,
}


//----------------------------------------
//	敵
//----------------------------------------
/*==========================================================================*/
//	Eの攻撃用ENUM
/*==========================================================================*/
public enum MANI_ATTACK_TYPE_EN : int
{
	NONE		= -1,
	MAIN		=  0,			// 手
	SUB			=  1,			// tail
	/// <summary>
	/// BASE shares 1 with SUB, so casting 1 yields either name, and the two cannot be separate
	/// cases in one switch.
	/// </summary>
	BASE		=  1,			// base
};


/*==========================================================================*/
//	グリズムの攻撃用ENUM
/*==========================================================================*/
public enum MANI_ATTACK_GREDM : int
{
	NONE		= 0,			// 何もしない
};

/*==========================================================================*/
//	ブルードの攻撃用ENUM
/*==========================================================================*/
public enum MANI_ATTACK_BLUED : int
{
	NONE		= 0,			// 何もしない
};

/*==========================================================================*/
//	ディーラの攻撃用ENUM
/*==========================================================================*/
public enum DULLA_BOSS_MDL : int
{
	DULLA = 0,
	DUFAC,
	MAX,
}

public enum MANI_ATTACK_DULLA : int
{
	NONE		= 0,			// 何もしない
};

public enum DULLA_ATK_THINK : int
{
	OUT_ATK		= 0,
};


/*==========================================================================*/
//	AI
/*==========================================================================*/
public enum LOCK_ATK_THINK : int
{
	HP_75		= 0,
	HP_50		= 1,
	HP_25		= 2,
	HP_10		= 3,
}

public enum MANI_ATTACK_TYPE_MINOB : int
{
	NONE		= 0,
	YOKO		= 1,
	TATE		= 2,
	TOSSIN		= 3,
	KAITEN		= 4,
	SANKAITEN	= 5,
	ATTACK06	= 6,
}

public enum MANI_MOVE_TYPE : int
{
	/// <summary>
	/// Only NONE is pinned; the rest count up to FORCE_IDLE = 14, and inserting an entry shifts
	/// every later value carried in ActEvent_MOVE.move_type.
	/// </summary>
	NONE		= 0,

	IDLE,
	IDLE2,
	IDLE3,


    RUN,
	RUN_LEFT,
	RUN_RIGHT,
	RUN_BACK,

	WALK_FRONT,
	WALK_BACK,
	WALK_LEFT,
	WALK_RIGHT,

	CHARGE_RUN,

	STOP,

	FORCE_IDLE,
}

//?ここまで

/*==========================================================================*/
//	タイマー
/*==========================================================================*/
public enum ACT_UI_SUUJI : int
{
	/// <summary>
	/// Each value equals its digit, so a digit 0 to 9 casts directly to its entry; MAX is 10.
	/// </summary>
	NO_0		= 0,
	NO_1,
	NO_2,
	NO_3,
	NO_4,
	NO_5,
	NO_6,
	NO_7,
	NO_8,
	NO_9,

	MAX,
}

public enum ACT_UI_KETA : int
{
	/// <summary>
	/// Each value is the power of ten for its place; for example, KETA_100 is 2 because 10^2 = 100.
	/// </summary>
	KETA_1		= 0,
	KETA_10,
	KETA_100,
	KETA_1000,

	MAX,
}

public enum ACT_UI_TIME : int
{
	/// <summary>
	/// TIME_1 to TIME_4 are 0 to 3, CORON follows at 4, and MAX is 5, the total number of slots.
	/// </summary>
	TIME_1		= 0,
	TIME_2,
	TIME_3,
	TIME_4,

	CORON,

	MAX,
}

public enum ACT_TUTRIAL_MODE : int
{
	NONE		= 0,
	KING,
	JOB,

	MAX,
}

public enum ACT_TUTRIAL_FUK : int
{
	/// <summary>
	/// MAX is 13; ATTACK2_2 to ATTACK4_2 sit at 5 to 7, after ATTACK4 at 4, rather than next to
	/// their base entries.
	/// </summary>
	MOVE		= 0,
	ATTACK1,
	ATTACK2,
	ATTACK3,
	ATTACK4,
	ATTACK2_2,
	ATTACK3_2,
	ATTACK4_2,
	LOCKON,
	LOCKON_LONG,
	CHAT,
	EXIT,
	CHANGE,

	MAX,
}

/*==========================================================================*/
//	ウィンドウ
/*==========================================================================*/
public enum ACT_WINDOW_TYPE : int
{
	/// <summary>
	/// Entries with the same name have different values in ACT_WND_STATE (EXIT is 6 here but 2
	/// there), so casting between the two enums changes the meaning.
	/// </summary>
	REVIVE_A		= 0,
	REVIVE_B,
	REVIVE_FRIEND_A,
	REVIVE_FRIEND_B,
	REVIVE_FRIEND_C,
	REVIVE_FRIEND_D,
	EXIT,
	CHAT,
	ERROR,

	MAX,
}

public enum ACT_WND_STATE : int
{
	NONE		= 0,
	NO_TOUCH,
	EXIT,
	REVIVE_A,
	REVIVE_B,
	REVIVE_FRIEND_A,
	REVIVE_FRIEND_B,
	REVIVE_FRIEND_C,
	REVIVE_FRIEND_D,
	REVIVE_WAIT,
	CHAT,
	INFO,
	ERROR,
}
