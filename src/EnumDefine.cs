/*
 * Declares the enumerations that give numeric IDs to player attack motions, elements, damage
 * kinds, camera setups and shakes, boss chance states, character kinds and effects, so other code
 * can store and compare them as small integers. Most follow one pattern: members numbered upward
 * in declaration order, an optional NONE marker, and a closing MAX equal to the number of members
 * before it, which suits sizing arrays and bounding loops. Three of them give a second name to an
 * existing value, so both names compare equal. Some fix a narrower underlying type such as sbyte
 * or short, which limits the values a member can hold.
 */
using UnityEngine;

/// <summary>
/// Values are implicit: NONE takes -1 and counting restarts at 0, so ATTACK01 is 0, ATTACK01_2 is 1
/// and ATTACK02 is 2. Inserting a member anywhere renumbers everything after it, which changes any
/// stored value or table index built on these numbers. A field never assigned holds 0, which is
/// ATTACK01, not NONE.
/// </summary>
public enum ACT_ATTACK_PL_JOB {
	NONE = -1,
	ATTACK01,
	ATTACK01_2,
	ATTACK02,
	ATTACK02_2,
	ATTACK03,
	ATTACK03_2,
	ATTACK04,
	ATTACK05,
	ATTACK06,
	ATTACK07,
	ATTACK07_2,
	ATTACK08,
	ATTACK09,
	ATTACK09_2,
	ATTACK10,
	ATTACK10_2,
	ATTACK11,
	ATTACK12,
	ATTACK12_2,
	ATTACK13,
	ATTACK14,
	ATTACK15,
	ATTACK16,
	ATTACK16_2,
	ATTACK16_3,
	ATTACK17,
	ATTACK18,
	ATTACK19,
	ATTACK20,
	ATTACK21,
	ATTACK22,
	ATTACK23,
	ATTACK23_2,
	ATTACK24,
	ATTACK25,
	ATTACK25_2,
	ATTACK26,
	ATTACK27,
	ATTACK28,
	ATTACK28_2,
	ATTACK29,
	ATTACK30,
	ATTACK31,
	ATTACK32,
	ATTACK33,
	ATTACK34,
	ATTACK35,
	ATTACK35_2,
	ATTACK36,
	ATTACK37,
	ATTACK38,
	ATTACK39,
	ATTACK40,
	ATTACK41,
	ATTACK42,
	ATTACK42_2,
	ATTACK43,
	ATTACK44,
	ATTACK44_2,
	ATTACK45,
	ATTACK46,
	ATTACK47,
	ATTACK48,
	ATTACK48_2,
	ATTACK49,
	ATTACK50,
	ATTACK51,
	ATTACK51_2,
	ATTACK52,
	ATTACK53,
	ATTACK54,
	ATTACK54_2,
	ATTACK55,
	ATTACK56,
	ATTACK57,
	ATTACK58,
	ATTACK59,
	ATTACK60,
	ATTACK61,
	ATTACK62,
	ATTACK63,
	ATTACK64,
	ATTACK65,
	ATTACK66,
	ATTACK67,
	ATTACK68,
	ATTACK69,
	ATTACK70,
	ATTACK71,
	ATTACK72,
	ATTACK73,
	ATTACK74,
	ATTACK75,
	ATTACK76,
	ATTACK77,
	ATTACK78,
	ATTACK79,
	ATTACK80,
	ATTACK81,
	ATTACK82,
	ATTACK83,
	ATTACK84,
	ATTACK85,
	ATTACK86,
	ATTACK87,
	ATTACK88,
	ATTACK89,
	ATTACK89_2,
	ATTACK90,
	ATTACK90_2,
	ATTACK91,
	ATTACK91_2,
	ATTACK92,
	ATTACK92_2,
	ATTACK93,
	ATTACK94,
	ATTACK94_2,
	ATTACK95,
	ATTACK95_2,
	ATTACK96,
	ATTACK97,
	ATTACK98,
	ATTACK99,
	ATTACK99_2,
	ATTACK100,
	ATTACK100_2,
	GUARD_START,
	GUARD_LOOP,
	GUARD_END,
	GUARD_1,
	GUARD_2,
	GUARD_3,
	GUARD_START_1,
	GUARD_LOOP_1,
	GUARD_END_1,
	GUARD_IT_1,
	GUARD_START_2,
	GUARD_LOOP_2,
	GUARD_END_2,
	GUARD_IT_2,
	GUARD_START_3,
	GUARD_LOOP_3,
	GUARD_END_3,
	GUARD_IT_3,
	GUARD_IT_3_02,
	/// <summary>
	/// These five charge motions run RUN, ST, LP, ED_1..ED_3, while ACT_CHARGE_STATE puts RUN last,
	/// so a state cannot be turned into one of these motions by adding a fixed offset.
	/// </summary>
	ATTACK_CHARGE_RUN,
	ATTACK_CHARGE_ST,
	ATTACK_CHARGE_LP,
	ATTACK_CHARGE_ED_1,
	ATTACK_CHARGE_ED_2,
	ATTACK_CHARGE_ED_3,
	ESCAPE,
	USE01,
	USE02,
	USE03,
	USE04,
	USE05,
	USE06,
	USE06_2,
	USE07,
	USE08,
	USE09,
	USE10,
	USE11,
	USE12,
	USE13,
	USE14,
	INHERIT_WARRI01_SP,
	INHERIT_WARRI01,
	INHERIT_WARRI01_ED,
	INHERIT_WARRI02_SP,
	INHERIT_WARRI02,
	INHERIT_WARRI02_ED,
	INHERIT_WARRI03_SP,
	INHERIT_WARRI03,
	INHERIT_WARRI03_ED,
	INHERIT_HEAVW01_SP,
	INHERIT_HEAVW01,
	INHERIT_HEAVW01_ED,
	INHERIT_HEAVW02_SP,
	INHERIT_HEAVW02,
	INHERIT_HEAVW02_ED,
	INHERIT_HEAVW03_SP,
	INHERIT_HEAVW03,
	INHERIT_HEAVW03_2,
	INHERIT_HEAVW03_ED,
	INHERIT_HEAVW03_ED_2,
	INHERIT_HEAVW04_SP,
	INHERIT_HEAVW04,
	INHERIT_HEAVW04_ED,
	INHERIT_MAGIC01_SP,
	INHERIT_MAGIC01,
	INHERIT_MAGIC01_ED,
	INHERIT_HEALR01_SP,
	INHERIT_HEALR01,
	INHERIT_HEALR01_ED,
	INHERIT_HEALR02_SP,
	INHERIT_HEALR02,
	INHERIT_HEALR02_ED,
	INHERIT_HEALR03_SP,
	INHERIT_HEALR03,
	INHERIT_HEALR03_ED,
	INHERIT_NINJA01_SP,
	INHERIT_NINJA01,
	INHERIT_NINJA01_ED,
	INHERIT_NINJA02_SP,
	INHERIT_NINJA02,
	INHERIT_NINJA02_ED,
	HEAL01,
	YARARE_F_DOWN_D,
	YARARE_F_DOWN_L,
	YARARE_B_DOWN_D,
	YARARE_B_DOWN_L,
	FUKI_F_START,
	FUKI_B_START,
	FUKI_AO_LOOP,
	FUKI_UT_LOOP,
	FUKI_DOWN_AO,
	FUKI_DOWN_UT,
	DOWN,
	YARARE_TACKLE_F,
	YARARE_TACKLE_B,
	REBIRTH,
	LVUP_SKL_ATTACK01,
	LVUP_SKL_ATTACK02,
	LVUP_SKL_ATTACK03,
	LVUP_SKL_ATK04,
	LVUP_SKL_ATTACK04_1,
	LVUP_SKL_ATK05,
	LVUP_SKL_ATK06,
	LVUP_SKL_ATTACK06_1,
	LVUP_SKL_ATTACK07,
	LVUP_SKL_ATTACK08,
	LVUP_SKL_ATTACK09,
	LVUP_SKL_ATTACK10,
	LVUP_SKL_ATTACK11,
	LVUP_SKL_ATTACK12,
	LVUP_SKL_ATTACK13,
	LVUP_SKL_ATTACK14,
	LVUP_SKL_ATTACK15,
	LVUP_SKL_ATTACK16,
	LVUP_SKL_ATTACK17,
	LVUP_SKL_ATTACK18,
	LVUP_SKL_ATTACK18_1,
	LVUP_SKL_ATTACK19,
	LVUP_SKL_ATTACK20,
	LVUP_SKL_ATTACK20_1,
	LVUP_SKL_ATTACK21,
	LVUP_SKL_ATTACK22,
	LVUP_SKL_ATTACK23,
	LVUP_SKL_ATTACK24,
	LVUP_SKL_ATTACK25,
	LVUP_SKL_ATTACK26,
	LVUP_SKL_ATTACK27,
	LVUP_SKL_ATTACK27_2,
	LVUP_SKL_ATTACK27_3,
	LVUP_SKL_ATTACK27_4,
	LVUP_SKL_ATTACK28,
	LVUP_SKL_ATTACK29,
	LVUP_SKL_ATTACK30,
	LVUP_SKL_ATK31,
	LVUP_SKL_ATK32,
	LVUP_SKL_ATK33,
	LVUP_SKL_ATK34,
	LVUP_SKL_ATTACK35,
	LVUP_SKL_ATTACK36,
	LVUP_SKL_ATTACK37,
	LVUP_SKL_ATTACK38,
	LVUP_SKL_ATTACK39,
	LVUP_SKL_ATTACK40,
	/// <summary>
	/// MAX is 270, the number of members from ATTACK01 through LVUP_SKL_ATTACK40; NONE is not
	/// counted because it sits at -1.
	/// </summary>
	MAX,
}
/// <summary>
/// FIRE through THUNDER are 0 to 3 with MAX 4, the same numbers as in ACT_BUKI_ENC and the first
/// four of ACT_CHANCE_BOSS_ID, so a cast between them keeps the element only while those orders
/// stay matched.
/// </summary>
public enum ACT_ATTRIBUTE : sbyte {
	NONE = -1,
	FIRE,
	WATER,
	WIND,
	THUNDER,
	MAX,
}
public enum ACT_AT_DAMAGE_TYPE : sbyte {
	/// <summary>
	/// Values 0 to 4 are the kinds that have a damage icon, and ICON_COUNT equals 5, so a loop from
	/// 0 while below ICON_COUNT visits exactly those.
	/// </summary>
	PHYSICAL		        = 0,		/** 物理ダメージ */
	MAGIC			        = 1,		/** 魔法ダメージ */
	KAIHUKU			        = 2,		/** 回復 */
	DIRECT			        = 3,		/** 直接指定 */
	PERCENTAGE		        = 4,		/** MHPのパーセンテージ */
	ICON_COUNT		        = 5,		/** ダメージ用アイコン数 */
	/// <summary>
	/// HEAL, LOST_HP and LOST_PERSENT_HP_GOD are other names of KAIHUKU, DIRECT and PERCENTAGE.
	/// NOGRD_PHYSICAL, physical damage that no guard stops, has no damage icon and so comes after
	/// ICON_COUNT.
	/// </summary>
	HEAL = KAIHUKU,
	/// <summary>
	/// Because these names share a number with another member, a switch cannot hold case labels for
	/// both names of one value, and ToString on such a value may return either name.
	/// </summary>
	LOST_HP = DIRECT,
	LOST_PERSENT_HP_GOD = PERCENTAGE,
	NOGRD_PHYSICAL = 6,
	/// <summary>
	/// STAGGER_BLOW, like NOGRD_PHYSICAL, lies above ICON_COUNT and so falls outside a loop bounded
	/// by it.
	/// </summary>
	STAGGER_BLOW = 7,
}

public enum ACT_BLUED_PHASE {
	PHASE_1 = 0,
	PHASE_2 = 1,
}

/// <summary>
/// Here NONE is 0, so a default-initialised field reads as NONE, unlike the enums whose NONE is -1.
/// </summary>
public enum ACT_BOM_TYPE {
	NONE = 0,
	TIME = 1,
	HIT = 2,
	HIT_YUKA = 3,
	HIT_VECTOR = 4,
	BOM = 5,
	BOM_TIME = 6,
	BOM_HIT_YUKA = 7,
}
/// <summary>
/// Explicit values 0 to 3 with MAX 4 match ACT_ATTRIBUTE member for member.
/// </summary>
public enum ACT_BUKI_ENC : sbyte {
	NONE = -1,
	FIRE = 0,
	WATER = 1,
	WIND = 2,
	THUNDER = 3,

	MAX = 4,
};

/// <summary>
/// LEFT is 0 through SIKAKU at 7, so MAX is 8, one slot per button.
/// </summary>
public enum ACT_BUTTON {
	LEFT = 0,
	RIGHT,
	UP,
	DOWN,
	MARU,
	BATSU,
	SANKAKU,
	SIKAKU,
	MAX,
}

/// <summary>
/// NONE is 0 and counts toward MAX here. NONE through CMR_YURE_T15 run 0 to 30, DRAGON5 continues
/// at 31, and LEAVE_DRAGON ends at 88, so MAX is 89; inserting a member renumbers all later ones.
/// </summary>
public enum ACT_CAMERA {
	NONE = 0,
	NORMAL,
	DRAGON,				// ドラゴン用
	DRAGON2,			// ドラゴン用２
	DRAGON3,			// ドラゴン用３
	DRAGON4,			// ドラゴン用４
	APPEAR_MINOB,		// ミノブ出現用
	APPEAR_JIRAI,		// 磁雷人出現用
	APPEAR_NOBNG,		// ノブナガ出現用
	APPEAR_R_ONI,		// RONIN出現用
	APPEAR_TKING,		// ティラ出現用
	TEST,				// テスト用
	TEST_ADD,			// テスト用
	CMR_YURE_T30,			// 地震用
	CMR_YURE_Y30,			// 地震用
	CMR_YURE_T60,			// 地震用
	CMR_YURE_Y60,			// 地震用
	TEST1,			// 動作確認用
	TEST2,			// 動作確認用
	TEST3,			// 動作確認用
	TEST_11_18_01,	// 動作確認用
	TEST_11_18_02,	// 動作確認用
	TEST_11_18_03,	// 動作確認用
	DEAD_NOBUNAGA,		// ノブナガ死亡
	DEAD_TKING,			// ティラ死亡
	DEAD_JIRAI,			// 磁雷人死亡
	DEAD_MINOB,			// ミノブ死亡
	DEAD_R_ONI,			// RONIN死亡
	TEST_1118_04,	// 動作確認用
	TEST_1118_05,	// 動作確認用
	CMR_YURE_T15,			// 地震用

	DRAGON5,					// ドラゴン3-1,3-2,3-3
	DRAGON6,					// ドラゴン3-1,3-2,3-3
	DRAGON7,					// ドラゴン4-1,4-2,4-3
	DRAGON8,					// ドラゴン4-1,4-2,4-3
	DRAGON9,					// ドラゴン7通常
	JIRAI1,					// 磁雷人3-1
	JIRAI2,					// 磁雷人4-1,4-2
	JIRAI3,					// 磁雷人7-2
	JIRAI4,					// 磁雷人3-2,3-3,4-3
	NORMAL2,				// 汎用1
	NORMAL3,				// 汎用2
	HALL1,					// マルチ入場1
	HALL2,					// マルチ入場２
	HALL3,					// マルチ入場３
	HALL4,					// マルチ入場４
	TARGET,					// ターゲットカメラ
	TARGET_LOCK,			// ターゲット固定カメラ
	STAGE01_DOOR,			// ドア1
	STAGE02_DOOR,			// ドア2
	STAGE03_DOOR,			// ドア4-3
	STAGE04_DOOR,			// ドア5
	STAGE05_DOOR,			// ドア7
	STAGE06_DOOR,			// ドア9
	STAGE07_DOOR,			// ドア10
	DRAGON_TEST1,			// ドラゴン4-1,4-2,4-3
	APPEAR_GLIZM,		// グリズロム
	DEAD_GLIZM,			// グリズロム死亡
	APPEAR_DRAGON,		// ドラゴンＲ出現
	APPEAR_DRAGON2,		// ドラゴンＲ出現	振り返る最後のみ
	DEAD_DRAGON,		// ドラゴンＲ死亡
	APPEAR_TITAN,		// ティタンアース出現
	DEAD_TITAN,			// ティタンアース死亡
	APPEAR_DULLA,		// ダルコス出現
	DEAD_DULLA,			// ダルコス死亡
	DRAGON_KOTEI,		// ドラゴン出現参照固定
	DEAD_DRAGON_3_2,	// ドラゴン死亡3-2
	DRAGON_KOTEI_3_2,	// ドラゴン出現参照固定3-2
	DEAD_DRAGON_3_3,	// ドラゴン死亡3-3
	DRAGON_KOTEI_3_3,	// ドラゴン出現参照固定3-3
	DEAD_DRAGON_4_2,	// ドラゴン死亡4-2
	DRAGON_KOTEI_4_2,	// ドラゴン出現参照固定4-2
	DEAD_DRAGON_4_3,	// ドラゴン死亡4-3
	DRAGON_KOTEI_4_3,	// ドラゴン出現参照固定4-3
	APPEAR_GREDM,		// グリードマリン出現
	DEAD_GREDM,			// グリードマリン死亡
	HALL_GREDM,			// マルチ入場グリードマリン
	HALL_GREDM_TARGET,	// マルチ入場グリードマリン:ターゲット
	HALL_TITAN_TARGET,	// マルチ入場ティタンアース:ターゲット
	TITAN_KOTEI,		// ティタンアース固定
	LEAVE_MINOB,		// ミノブ離脱
	LEAVE_GLIZM,		// グリズロム離脱
	APPEAR_MINOR,		// ミノロン出現
	DEAD_MINOR,			// ミノロン死亡
	APPEAR_GLIZR,		// グリズレー出現
	DEAD_GLIZR,			// グリズレー死亡
	HALL_GLIZR,			// マルチ入場グリズレー
	HALL_GLIZR_TARGET,	// マルチ入場グリズレー:ターゲット
	LEAVE_DRAGON,		// ドラゴン離脱

	MAX,
}

public enum ACT_CAMERA_SHAKE {
	SHAKE_NONE = 0,
	SHAKE_1,
	SHAKE_2,
	SHAKE_3,
	SHAKE_4,
	SHAKE_5,

	/// <summary>
	/// MAX is 6 and counts SHAKE_NONE as well as the five shakes.
	/// </summary>
	MAX,
	/// <summary>
	/// NONE and NUM are other names of SHAKE_NONE and MAX.
	/// </summary>
	NONE = SHAKE_NONE,
	/// <summary>
	/// These aliases come after MAX with explicit values, so they add no count and leave MAX at 6.
	/// </summary>
	NUM = MAX,
}
public enum ACT_CAMERA_TYPE {
	NORMAL = 0,
	KUBIHURI,
	MOTION,
	MOTION_ADD,
	TARGET,
	TARGET_LOCK,
	TARGET_KOTEI,
	STOP,
	/// <summary>
	/// MAX is 8, counting NORMAL at 0.
	/// </summary>
	MAX,
}
/// <summary>
/// Members after NONE are in alphabetical order, from BLUED_APPEAR_CAM at 0 to TITAN_DEAD_CAM at
/// 28, so MAX is 29; placing a new one in alphabetical position renumbers every member that sorts
/// after it.
/// </summary>
public enum ACT_CAM_MOT_ID {
	NONE = -1,
	BLUED_APPEAR_CAM,
	BLUED_DEAD_CAM,
	BLUED_LEAVE_CAM,
	CAMERA_YURE_15TATE_LP_CAM,
	CAMERA_YURE_30TATE_LP_CAM,
	DARKD_APPEAR_CAM,
	DULLA_APPEAR_CAM,
	DULLA_DEAD_CAM,
	GLIZM_APPEAR_CAM,
	GLIZM_DEAD_CAM,
	GLIZM_LEAVE_CAM,
	GLIZR_APPEAR_CAM,
	GLIZR_DEAD_CAM,
	GREDM_APPEAR_CAM,
	GREDM_DEAD_CAM,
	MINOB_APPEAR_CAM,
	MINOB_DEAD_CAM,
	MINOB_LEAVE_CAM,
	MINOR_APPEAR_CAM,
	MINOR_DEAD_CAM,
	STAGE01_DOOR_CAM,
	STAGE02_DOOR_CAM,
	STAGE03_DOOR_CAM,
	STAGE04_DOOR_CAM,
	STAGE05_DOOR_CAM,
	STAGE06_DOOR_CAM,
	STAGE07_DOOR_CAM,
	TITAN_APPEAR_CAM,
	TITAN_DEAD_CAM,

	MAX,
}

/// <summary>
/// FIRE to THUNDER mirror ACT_ATTRIBUTE at 0 to 3; the status entries continue from STAGGER at 4 to
/// CURSE at 13, giving MAX 14.
/// </summary>
public enum ACT_CHANCE_BOSS_ID : sbyte {
	NONE = -1,
	FIRE,
	WATER,
	WIND,
	THUNDER,
	STAGGER,				// 怯
	POISON,					// 毒
	FLINCH,					// 怯
	PARALYSIS,				// 麻痺
	FREEZE,					// 氷
	STUN,					// スタン
	SLEEP,					// 睡眠
	BURN,					// 炎上
	KB,						// 火傷
	CURSE,					// 呪い
	MAX
}

/// <summary>
/// No MAX is declared, so nothing here gives a count to loop over. NONE is -1, and PLAYER is 0 and
/// so is the value of an unassigned field.
/// </summary>
public enum ACT_CHARA_TYPE {
	NONE = -1,
	PLAYER = 0,
	ENEMY,
	ENEMY_BOSS,				// システム側のボス
	STAGE,					// ステージオブジェクト
	MY_PLAYER,				// プレイヤー自身
	MY_ENEMY,				// プレイヤー達から見た敵
	MY_ENEMY_BOSS,			// プレイヤー達から見たボス
}

/** チャージの状態 */
public enum ACT_CHARGE_STATE{
	/// <summary>
	/// NONE is 0, so a field that was never set reads as not charging.
	/// </summary>
	NONE,//!何もしていない
	ST,//!１つ目
	LP,//!ループ
	ED_1,//!チャージ中の攻撃１
	ED_2,//!チャージ中の攻撃２
	ED_3,//!チャージ中の攻撃３
	RUN,//!走っている。
}

public enum ACT_CHAT_ID {
	CHAT_1 = 0,
	CHAT_2,
	CHAT_3,
	CHAT_4,
	CHAT_5,
	/// <summary>
	/// MAX is 5, one past CHAT_5 at 4.
	/// </summary>
	MAX,
}

/// <summary>
/// No MAX is declared; NONE at 0 is the default value.
/// </summary>
public enum ACT_CLEAR_TYPE {
	NONE = 0,
	STAGE,
	TOWER,
	GAME_OVER,
	SETUDAN,
}

/// <summary>
/// Stored as sbyte, so values range from -128 to 127; NONE at 0 is the default.
/// </summary>
public enum ACT_COMBO_ST_TYPE : sbyte {
	NONE = 0,
	RENGEKI_ALL,	// 連撃１回目が当たればOK
	RENGEKI_HIT,	// 連撃全部当たったらOK
	HIT_COUNT,		// ヒットカウント制
	RENGEKI_ALL_HIT,	// 連撃１回目と全部が当たればOK
}

public enum ACT_DAMAGE_HIT : sbyte {
	NORMAL = 0,
	FORCE_HIT,		// HIT 判定を無視して、あたり判定内に入ったら強制的にダメージを与える
	FORCE_HIT_MUTEKI,	// HIT 無敵判定無視 ユイジャロット_斬り用
	/// <summary>
	/// MUTEKI is another name of FORCE_HIT_MUTEKI.
	/// </summary>
	MUTEKI = FORCE_HIT_MUTEKI,
}
public enum ACT_DAMAGE_STG : sbyte {
	STAGE = 0,
	YUKA,
	/// <summary>
	/// MAX is 2: STAGE is 0 and YUKA is 1.
	/// </summary>
	MAX,
}

/// <summary>
/// Values run from NORMAL at 0 to EFT_EM_ARMOR_BREAK at 12 with no MAX, so any count of these kinds
/// must be written out elsewhere.
/// </summary>
public enum ACT_DAMAGE_TYPE : sbyte {
	NORMAL = 0,		/** 通常 */
	CRITICAL,		/** クリティカル */
	WEEK,			/** 弱い */
	WEEK_CRITICAL,	/** 弱い＋クリティカル */
	MISS,			/** ミス */
	KAWARIMI,		/** 身代わり */
	SPECIAL,		/** 特殊 */
	BLOW_CRITICAL,	/** 吹っ飛びクリティカル */
	ENC_CRITICAL,	/** エンチャントクリティカル */
	GUARD,			/** ガード */
	GUARD_KEIL,		/** ガード（軽減） */
	ARMOR_BREAK,		/** アーマーブレイク */
	EFT_EM_ARMOR_BREAK,	/** アーマーブレイク（エフェクト） */
}

/// <summary>
/// Only NONE is named; C# still lets any other int be cast to this type, so holding a value outside
/// the list is not an error.
/// </summary>
public enum ACT_DATA {
	NONE = -1,
}

public enum ACT_DATA_TYPE {
	PL = 0,
	EN,
	ENB,
	/// <summary>
	/// MAX is 3, one per data kind PL, EN and ENB.
	/// </summary>
	MAX,
}
/// <summary>
/// ALIVE is 4, last in order, while NONE is 0 and is what an unset field holds.
/// </summary>
public enum ACT_DEAD_STATE : sbyte {
	NONE = 0,
	DEAD_WAIT,		// 死亡待機中（戦闘終了）
	SELF_LOCK,		// 自身のダメージにより死亡
	FRIEND_LOCK,	// 味方のダメージにより死亡
	ALIVE,
}

public enum ACT_DUFAC_PHASE {
	DULLA = 0,
	DUFAC = 1,
}

/// <summary>
/// PHASE_IN is 0 and PHASE_OUT is 1; the combined phases continue at 2 and 3.
/// </summary>
public enum ACT_DULLA_PHASE {
	PHASE_IN = 0,
	PHASE_OUT,

	PHASE_IN_OUT,
	PHASE_OUT_IN,
}

/// <summary>
/// Every member has an explicit number stored in a short, so moving a line does not renumber
/// anything, but giving two members the same number compiles silently and makes them aliases.
/// Numbers follow the order entries were added rather than their prefixes: CM_GROUNDWIND at 216
/// comes after the MG_ block, and the BS_ and CH_ entries from 217 on interleave.
/// </summary>
public enum ACT_EFFECT : short {
	NONE = -1,
	BG_BOSSDOOR_01 = 0,
	BG_BOSSDOOR_02 = 1,
	BG_BOSSDOOR_03 = 2,
	BG_BOSSDOOR_04 = 3,
	BG_BOSSDOOR_05 = 4,
	BG_BOSSDOOR_06 = 5,
	BG_BOSSDOOR_07 = 6,
	BG_CAUTIONDARK = 7,
	BG_CAUTIONFIRE = 8,
	BG_CAUTIONHOLY = 9,
	BG_CAUTIONICE = 10,
	BG_CAUTIONPOISON = 11,
	BG_CAUTIONTHUNDER = 12,
	BG_CAUTIONWATER = 13,
	BG_CAUTIONWIND = 14,
	BG_DOORSMOKE = 15,
	BG_EXITMAIN = 16,
	BG_HEALSTONE = 17,
	BG_POISONFLOOR = 18,
	BG_STAGETHUNDER = 19,
	BS_CHARGEDARK = 20,
	BS_CHARGEFIRE = 21,
	BS_CHARGEHOLY = 22,
	BS_CHARGEICE = 23,
	BS_CHARGEPOISON = 24,
	BS_CHARGETHUNDER = 25,
	BS_CHARGEWATER = 26,
	BS_CHARGEWIND = 27,
	BS_CHARGEPHYSIC = 28,
	CH_ANGRYISLAND = 29,
	CH_ARROWLINE = 30,
	CH_BOMBFIRE = 31,
	CH_BOMBICE = 32,
	CH_BOMBPOISON = 33,
	CH_DRAGONSLASH = 34,
	CH_DUSH = 35,
	CH_ESCAPESMOKE = 36,
	CH_FRONTATTACK = 37,
	CH_FRONTATTACK_BS = 38,
	CH_GROUNDHIT = 39,
	CH_HORIZONSLASH = 40,
	CH_HORIZONSLASH_R = 41,
	CH_JUMPSLASH = 42,
	CH_JUMPSLASH_R = 43,
	CH_KUNAI = 44,
	CH_PLAYERDETH = 45,
	CH_POISONBREATH = 46,
	CH_REVIVALFIGTER = 47,
	CH_REVIVALHEAVY = 48,
	CH_REVIVALNINJA = 49,
	CH_RIPPLE = 50,
	CH_SHADOWBALL = 51,
	CH_SHADOWHIT = 52,
	CH_SMOKEPARALYZ = 53,
	CH_SMOKEPOISON = 54,
	CH_SONICWAVE_L = 55,
	CH_SONICWAVE_S = 56,
	CH_STANDBY = 57,
	CH_TORNADO = 58,
	CH_TORNADOLOOP = 59,
	CH_TORNADOLOOP_R = 60,
	CH_TORNADO_R = 61,
	CM_BOSSDEAD = 62,
	CM_CASTDARK = 63,
	CM_CASTFIRE = 64,
	CM_CASTHOLY = 65,
	CM_CASTICE = 66,
	CM_CASTLIGHT = 67,
	CM_CASTPOISON = 68,
	CM_CASTTHUNDER = 69,
	CM_CASTWIND = 70,
	CM_DAMAGECURSE = 71,
	CM_DAMAGEDARK = 72,
	CM_DAMAGEFIRE = 73,
	CM_DAMAGEHOLY = 74,
	CM_DAMAGEICE = 75,
	CM_DAMAGELIGHT = 76,
	CM_DAMAGEPARALYZ = 77,
	CM_DAMAGEPOISON = 78,
	CM_DAMAGESLEEP = 79,
	CM_DAMAGETHUNDER = 80,
	CM_DAMAGEWIND = 81,
	CM_DOTCURSE = 82,
	CM_DOTFIRE = 83,
	CM_DOTICE = 84,
	CM_DOTICECAGE = 85,
	CM_DOTICECAGEEND = 86,
	CM_DOTPARALYZ = 87,
	CM_DOTPOISON = 88,
	CM_DOTSLEEP = 89,
	CM_DOTSTOP = 90,
	CM_DOTSTUN = 91,
	CM_ENEMYDEAD = 92,
	CM_ENCFIRE_AX = 93,
	CM_ENCFIRE_BL = 94,
	CM_ENCFIRE_SW = 95,
	CM_ENCHOLY_AX = 96,
	CM_ENCHOLY_BL = 97,
	CM_ENCHOLY_SW = 98,
	CM_ENCICE_AX = 99,
	CM_ENCICE_BL = 100,
	CM_ENCICE_SW = 101,
	CM_ENCTHUNDER_AX = 102,
	CM_ENCTHUNDER_BL = 103,
	CM_ENCTHUNDER_SW = 104,
	CM_ENCWIND_AX = 105,
	CM_ENCWIND_BL = 106,
	CM_ENCWIND_SW = 107,
	CM_FIND = 108,
	CM_GUARD = 109,
	CM_GUARDABSORB = 110,
	CM_GUARDBACK = 111,
	CM_GUARDCOUNTER = 112,
	CM_GUARDREFLECT = 113,
	CM_HITEFF_L = 114,
	CM_HITEFF_S = 115,
	CM_HITPUNCH_L = 116,
	CM_HITPUNCH_S = 117,
	CM_ITEMGET = 118,
	CM_KICKKISEKI = 119,
	CM_KICKROT = 120,
	CM_ROTATTACK_L = 121,
	CM_ROTATTACK_S = 122,
	CM_ROTFIRE = 123,
	CM_ROTHOLY = 124,
	CM_ROTICE = 125,
	CM_ROTTHUNDER = 126,
	CM_ROTWIND = 127,
	CM_SENPUUKEN = 128,
	CM_SHIELDATTACK = 129,
	CM_SMOKE = 130,
	CM_STATUSBUFF = 131,
	CM_STATUSDEBUFF = 132,
	CM_SUMMON_A = 133,
	CM_SUMMON_BOSS = 134,
	CM_SUPERGUARD = 135,
	CM_THRUSTATTACK = 136,
	CM_THRUSTFIRE = 137,
	CM_THRUSTHOLY = 138,
	CM_THRUSTICE = 139,
	CM_THRUSTTHUNDER = 140,
	CM_THRUSTWIND = 141,
	CM_UDEWABLUE_L = 142,
	CM_UDEWABLUE_M = 143,
	CM_UDEWABLUE_S = 144,
	CM_UDEWAGREEN_L = 145,
	CM_UDEWAGREEN_M = 146,
	CM_UDEWAGREEN_S = 147,
	CM_UDEWARAINBOW_L = 148,
	CM_UDEWARAINBOW_M = 149,
	CM_UDEWARAINBOW_S = 150,
	CM_UDEWARED_L = 151,
	CM_UDEWARED_M = 152,
	CM_UDEWARED_S = 153,
	CM_UDEWAYELLOW_L = 154,
	CM_UDEWAYELLOW_M = 155,
	CM_UDEWAYELLOW_S = 156,
	CM_WPFIRE = 157,
	CM_WPHOLY = 158,
	CM_WPICE = 159,
	CM_WPKISEKI_L = 160,
	CM_WPKISEKI_S = 161,
	CM_WPTHUNDER = 162,
	CM_WPWIND = 163,
	MG_BLIZZARD = 164,
	MG_CURE = 165,
	MG_CUREAREA = 166,
	MG_DARKBALL_L = 167,
	MG_DARKBALL_M = 168,
	MG_DARKBALL_S = 169,
	MG_FILLFIRE = 170,
	MG_FILLFIREEND = 171,
	MG_FILLHOLY = 172,
	MG_FILLHOLYEND = 173,
	MG_FILLICE = 174,
	MG_FILLICEEND = 175,
	MG_FILLTHUNDER = 176,
	MG_FILLTHUNDEREND = 177,
	MG_FIREBALL_L = 178,
	MG_FIREBALL_M = 179,
	MG_FIREBALL_S = 180,
	MG_FIREWAVE = 181,
	MG_GRAVITYWAVE = 182,
	MG_GROUNDTHUNDER = 183,
	MG_HEALAREA = 184,
	MG_HEALING = 185,
	MG_HEALONTIME = 186,
	MG_HEALSMALL = 187,
	MG_HEROICAURA = 188,
	MG_HOLYARROW = 189,
	MG_HOLYGAIZER = 190,
	MG_ICEBALL_L = 191,
	MG_ICEBALL_M = 192,
	MG_ICEBALL_S = 193,
	MG_LIGHTBALL_L = 194,
	MG_LIGHTBALL_M = 195,
	MG_LIGHTBALL_S = 196,
	MG_MAGICSHIELD_A = 197,
	MG_MAGICSHIELD_B = 198,
	MG_METEORHIT = 199,
	MG_METEORSTRIKE = 200,
	MG_POISONBALL_L = 201,
	MG_POISONBALL_M = 202,
	MG_POISONBALL_S = 203,
	MG_SACREDARROW = 204,
	MG_SHIELDAURA = 205,
	MG_THUNDERBALL_L = 206,
	MG_THUNDERBALL_M = 207,
	MG_THUNDERBALL_S = 208,
	MG_WARPIN = 209,
	MG_WARPOUT = 210,
	MG_WATERBALL_L = 211,
	MG_WATERBALL_S = 212,
	MG_WINDBALL_L = 213,
	MG_WINDBALL_M = 214,
	MG_WINDBALL_S = 215,
	CM_GROUNDWIND = 216,
	BS_REDEYE = 217,
	BS_BOSSISLAND = 218,
	BS_RIZAURA_A = 219,
	BS_MINOAURA_A = 220,
	BS_DRAGONATK_NR = 221,
	BS_DRAGONATK_RR = 222,
	BS_DRAGONATK_NL = 223,
	BS_DRAGONATK_RL = 224,
	CH_WARCRY = 225,
	BS_DRAGONLASER_FIRE = 226,
	BS_DRAGONLASER_ICE = 227,
	BS_DRAGONLASER_POISON = 228,
	CH_GOLEMFIRE = 229,
	CH_GOLEMICE = 230,
	CH_GROUNDSHAKE = 231,
	CH_TRAPBOMB = 232,
	CH_TRAPBOMHIT = 233,
	CH_TRAPPARALYZ = 234,
	CH_TRAPPARAHIT = 235,
	BS_DULLAAURA_A = 236,
	MG_GRAVITYWAVESP = 237,
	BS_DARKGAIZER = 238,
	BS_HOMINGFIRE = 239,
	BS_HOMINGICE = 240,
	BS_HOMINGTHUNDER = 241,
	BS_HOMINGHOLY = 242,
	BS_HOMINGPOISON = 243,
	BS_HOMINGDARK = 244,
	BS_BEAMFIRE = 245,
	BS_BEAMICE = 246,
	BS_BEAMTHUNDER = 247,
	BS_BEAMHOLY = 248,
	BS_BEAMPOISON = 249,
	BS_BEAMDARK = 250,
	BS_BOSSTHUNDER = 251,
	BS_DARKARROW = 252,
	BS_HANDTHUNDER = 253,
	BS_ELECTRIFICATION_S = 254,
	BS_ELECTRIFICATION_L = 255,
	BS_ELECTRICHARGE = 256,
	BS_TITANAURA = 257,
	/// <summary>
	/// EFK_26 at 258 is the highest numbered effect, so MAX follows at 259.
	/// </summary>
	EFK_26 = 258,		// 宝箱オープン
	/// <summary>
	/// MAX has no number of its own, so it becomes 259, one past the last effect. Append new
	/// effects just above it with the next number.
	/// </summary>
	MAX
}
