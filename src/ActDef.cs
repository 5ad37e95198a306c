/*
 * Holds the shared setup and result data for the action stage, along with the constants and
 * helpers used around it. ActLoadParam, ActResultParam and ActAct2SimData are plain containers
 * that ActDef keeps in static fields. ActDef.Init resets the result and simulator data, while
 * SetTutrialParam and SetPlayerParam fill the load parameters from string-keyed dictionaries and
 * raise act_load_param_set_flag. The helpers clamp and convert numbers, turn an input vector into
 * direction flags and an angle on the shared pad, deserialize a resource with BinaryFormatter, and
 * spawn sound-effect objects at a position. Every ActDef member is static, so it is used without
 * an instance even though the class derives from MonoBehaviour.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

// アクテビファイルロードパラメータ
public class ActLoadParam
{
	/// <summary>
	/// The constructor starts this at ACT_TOWER.NONE, and nothing in this document assigns any
	/// other value.
	/// </summary>
	public ACT_TOWER			tower_id;		// 階層ＩＤ
	/// <summary>
	/// SetTutrialParam sets this to 1 and starts its clearing loop over player_flag and player at
	/// this index, so slots at or above it are treated as empty.
	/// </summary>
	public int			player_count;		// 出撃人数
	public int			self_id;			// 自分のＩＤ
	/// <summary>
	/// Has one entry per player slot (ACT_PLAYER_MAX = 4). SetPlayerParam writes 1 for the slot it
	/// fills, and SetTutrialParam writes 0 for every slot from player_count upward.
	/// </summary>
	public int[]		player_flag;
	//
	public bool			no_server_mode;		// サーバなしテストモード
	public bool			is_test_low_memory;	// ロードデータをダウンして低メモリでひょうじするか否か
	public bool			is_sound_off;	// サウンドを鳴らさない（起動中に起こるエラー）
	public ACT_TUTRIAL_MODE tutrial_mode;	// チュートリアル種類
	// プレイヤーパラメータ
	public ActLoadParamPlayer[] player;
	// 宝箱情報
	public ActLoadTakaraData[,]	takara;
	// スタート時間
	public DateTime		start_time;
	//
	public ActPlacementData[]			placement;		// プレースメント設定
	/// <summary>
	/// Indexed as [floor, pack, enemy in pack] and sized (int)ACT_KAISOU.MAX by
	/// ACT_PLACE_ENEMY_PACK_MAX (3) by ACT_ENEMY_ONE_PACK_MAX (8).
	/// </summary>
	public ActPlaceEnemy[,,]			place_enemy;		//プレースメント設置
	public ActLoadRaidBossData			raid_boss;																			//レイドバトルボス情報

	// コンストラクタ
	public ActLoadParam()
	{
		is_sound_off = false;
		is_test_low_memory = false;
		tower_id = ACT_TOWER.NONE;
		// Every array is allocated here and every element is filled with a new object below, so
		// code reading any slot, floor or pack never meets a null element, even for slots with no
		// player.
		player_flag = new int[ActDef.ACT_PLAYER_MAX];
		player = new ActLoadParamPlayer[ActDef.ACT_PLAYER_MAX];
		// Treasure is indexed as [floor, chest], and its second dimension is ACT_TAKARA_COUNT_MAX
		// (42).
		takara = new ActLoadTakaraData[(int)ACT_KAISOU.MAX, ActDef.ACT_TAKARA_COUNT_MAX];
		placement = new ActPlacementData[(int)ACT_KAISOU.MAX];
		place_enemy	= new ActPlaceEnemy[(int)ACT_KAISOU.MAX, ActDef.ACT_PLACE_ENEMY_PACK_MAX, ActDef.ACT_ENEMY_ONE_PACK_MAX];
		tutrial_mode = ACT_TUTRIAL_MODE.NONE;
		raid_boss = new ActLoadRaidBossData();
		for (int i = 0; i < ActDef.ACT_PLAYER_MAX; i++){ player[i] = new ActLoadParamPlayer(); }
		for (int i = 0; i < (int)ACT_KAISOU.MAX; i++){ for (int j = 0; j < ActDef.ACT_TAKARA_COUNT_MAX; j++){ takara[i, j] = new ActLoadTakaraData();}}
		for (int i = 0; i < (int)ACT_KAISOU.MAX; i++){ placement[i] = new ActPlacementData(); }
		for (int i = 0; i < (int)ACT_KAISOU.MAX; i++){ for (int j = 0; j < ActDef.ACT_PLACE_ENEMY_PACK_MAX; j++){ for (int k = 0; k < ActDef.ACT_ENEMY_ONE_PACK_MAX; k++){ place_enemy[i, j, k] = new ActPlaceEnemy(); }}}
	}
};

// アクテビファイルロード結果用パラメータ
public class ActResultParam
{
	public bool is_clear;	// クリアフラグ
	public int item_count;			// アイテム取得量

	/// <summary>
	/// The constructor runs the same Init used for later resets, so a fresh instance and a reset
	/// one hold identical values.
	/// </summary>
	public ActResultParam()
	{
		Init();
	}
	// 初期化関数
	public void Init()
	{
		is_clear = false;
		item_count = 0;
	}
};

// シミュレータ２プレイデータパラメータ
// アクテビを呼び出される直前にシミュレータが詰めている
// シミュレータデータの保存場所はこのクラスのインスタンスを作る
public class ActAct2SimData
{
	public int				takara_count;	// 取得した数
	public int				item_count;		// 取ったアイテム量
	public int				continue_myself;		// 自分がコンティニューした回数
	public int				continue_friend;		// 友達がコンティニューした回数
	public int[]			user_id;		// ユーザーＩＤ
	public int[]			continue_count;	// 個人のコンティニューした回数
	public ACT_RES_RESURRECTION	res_resurrection;	// 蘇生要請
	/// <summary>
	/// Init sets this to -1, the same empty marker that user_id entries get.
	/// </summary>
	public int				res_resurrection_idx;	// 蘇生要請ユーザーＩＤ
	public int				res_resurrection_status;// 蘇生待ち状態
	public int				res_resurrection_no;	// 蘇生アイテム
	public int[]			shutugeki;		// 出撃回数
	public int[]			skill_item_count;		// スキルアイテムの数
	public int[]			revival_count;
	// コンストラクタ
	public ActAct2SimData()
	{
		// The arrays are allocated here, but only Init gives them their starting values. Until
		// Init runs, user_id entries read 0 rather than -1, so Init must be called before reading;
		// ActDef.Init does this.
		user_id = new int[ActDef.ACT_PLAYER_MAX];
		continue_count = new int[ActDef.ACT_PLAYER_MAX];
		// This array is sized by (int)ACT_PL_SKILL_NO.MAX rather than by the player count, so Init
		// resets it in a separate loop.
		skill_item_count = new int[(int)ACT_PL_SKILL_NO.MAX];
		shutugeki = new int[ActDef.ACT_PLAYER_MAX];
		revival_count = new int[ActDef.ACT_PLAYER_MAX];
	}
	// 初期化関数
	public void Init()
	{
		takara_count = 0;
		item_count = 0;
		continue_myself = 0;
		continue_friend = 0;
		for(int i=0; i<ActDef.ACT_PLAYER_MAX; i++){
			// Empty slots are marked with -1 rather than 0.
			user_id[i] = -1;
			continue_count[i] = 0;
			shutugeki[i] = 0;
			revival_count[i] = 0;
		}
		res_resurrection = ACT_RES_RESURRECTION.NONE;
		res_resurrection_idx = -1;
		res_resurrection_status = 0;
		res_resurrection_no = 0;
		for(int i=0; i<(int)ACT_PL_SKILL_NO.MAX; i++){ skill_item_count[i] = 0; }
	}

};

// [Serializable]：独自クラスではバイナリファイル読み込みで必須
[Serializable]
public abstract class ActBinaryData
{
	/// <summary>
	/// The Serializable attribute is not inherited by subclasses, so every concrete subclass read
	/// back through LoadFromBinaryFile needs its own attribute. The two abstract methods give each
	/// subclass a text form next to the binary one.
	/// </summary>
	public abstract void TextWrite(TextWriter tw);
	public abstract void TextRead(TextReader tr);
};

//-----------------------------------------------------------------------------
// 定義
//-----------------------------------------------------------------------------
public class ActDef : MonoBehaviour
{
	//------------------------------
	// defineっぽいパラメータ
	//------------------------------
	//標準
	public const int ACT_DEBUG				= 0x01;
	/// <summary>
	/// This player slot count sizes player_flag, player and the per-player arrays of
	/// ActAct2SimData, and it bounds the iNo passed to SetPlayerParam to 0 through 3.
	/// </summary>
	public const int ACT_PLAYER_MAX			= 4;
	public const int ACT_ENEMY_ONE_PACK_MAX	= 8;
	public const int ACT_PLACE_ENEMY_PACK_MAX	= 3;
	public const int ACT_ENEMY_MIMIC_COUNT_MAX = 6;
	public const int ACT_ENEMY_NO_MIMIC_MAX= 24;
	/// <summary>
	/// 24 regular enemies plus 6 mimics gives 30 enemy slots, a value that ACT_MAX_ENEMY,
	/// ACT_ENEMY_MONSTER_MAX and MAX_ENEMY all repeat.
	/// </summary>
	public const int ACT_ENEMY_MAX			= ACT_ENEMY_NO_MIMIC_MAX + ACT_ENEMY_MIMIC_COUNT_MAX;
	public const int ACT_ENEMY_BOSS_MAX		= 5;
	public const int ACT_MOT_FRAME_RATE		= 30;
	/// <summary>
	/// The game runs at 60 while motion data is timed at ACT_MOT_FRAME_RATE (30). ACT_FPS below
	/// uses the 30 value.
	/// </summary>
	public const int ACT_FRAME_RATE			= 60;	// 60FPS
//標準モデル系
	//モディファイ
	public const int ACT_PL_MODEL_LV_MAX	= 3;
	public const int ACT_PL_BUKI_LV_MAX		= 3;
	//ダメージ開始判定場所
	public const int DRAW_DEBUG_BALL		= 0;		// ダメージ計算に使用するボールを描画
//当たり判定系
	public const int ACT_HIT_ONE_MAX				= 4;
	/// <summary>
	/// These hit sound counts are static fields rather than constants, so other code can change
	/// them at runtime, and they cannot be used where a compile-time constant is required.
	/// </summary>
	public static int ACT_HIT_SE_PL_ONE_MAX			= 8;
	public static int ACT_HIT_SE_EN_ONE_MAX			= 6;
	public static int ACT_HIT_SE_ENB_ONE_MAX		= 8;
	public static int ACT_HIT_SE_FLY_ONE_MAX		= 2;
//レア度系
	public const int ACT_RARITY_EFFECT_FLAG		= 0;		// レア度エフェクト発生フラグ
	public const int ACT_RARITY_RAND			= 128;	// レア度パラメータ(0～255)
//チャージ系
	public const int ACT_CHARGE_MAX				= 3;		//チャージ段数最大値
	public const float ACT_CHARGE_POW_LV1		= 1.0f;	//チャージＬＶ１時の補正
	public const float ACT_CHARGE_POW_LV2		= 2.0f;	//チャージＬＶ２時の補正
//他キャラ関係
	public const int ACT_KAISOU_MAX				= 7;
	public const int ACT_CONTINUE_CP_MYSELF		= 30;
	public const int ACT_CONTINUE_CP_FRIEND		= 20;
//宝箱関連
	public const int ACT_TAKARA_STAGE_MAX		= 6;
	/// <summary>
	/// Six chests per floor times seven floors gives 42, the second dimension of
	/// ActLoadParam.takara. Heal stones follow the same pattern: 2 per floor times 7 floors gives
	/// 14.
	/// </summary>
	public const int ACT_TAKARA_COUNT_MAX		= 6*7;
	public const int ACT_HEAL_STONE_STAGE_MAX	= 2;
	public const int ACT_HEAL_STONE_COUNT_MAX	= 2*7;
//セリフ系
	public const int ACT_TUTRIAL_TEXT_MAX		= 5;
//結果状態用
	public const int RES_STATUS_MESSAGE_MAX		= 512;
//結果状態用
	public const int ACT_EVENT_BUF_MAX			= 10 * 1024;		// イベントバッファサイズ
	/// <summary>
	/// SetPlayerParam uses this length when zeroing st_param.recover and st_param.time.
	/// </summary>
	public const int ATK_HANYOU_MAX				= 10;
//数の別名
	public const int ACT_MAX_PL					= ACT_PLAYER_MAX;
	public const int ACT_MAX_ENEMY				= ACT_ENEMY_MAX;
	public const int ACT_MAX_ENEMY_BOSS			= ACT_ENEMY_BOSS_MAX;
	public const int ACT_ENEMY_MONSTER_MAX		= ACT_ENEMY_MAX;
	public const int ACT_ENEMY_BOSS_MONSTER_MAX	= ACT_ENEMY_BOSS_MAX;
	public const int MAX_ENEMY					= ACT_ENEMY_MAX;
	public const int MAX_BOSS_MDL				= ACT_ENEMY_BOSS_MAX;
	/// <summary>
	/// The value comes from the enum's MAX member, so adding enum members changes it.
	/// </summary>
	public const int ACT_MAX_ST_PARAM			= (int)ACT_ST_PARAM.MAX;
	public const int ACT_BUKI_ENC_MAX			= (int)ACT_BUKI_ENC.MAX;
	public const int ACT_CHARA_FLY_COUNT_MAX	= 5;
	/// <summary>
	/// Per floor: TREBOX_MAX chests and HEAL_STONE_MAX heal stones on each of TOWER_MAX floors.
	/// </summary>
	public const int TOWER_MAX					= ACT_KAISOU_MAX;
	public const int TREBOX_MAX					= ACT_TAKARA_STAGE_MAX;
	public const int HEAL_STONE_MAX				= ACT_HEAL_STONE_STAGE_MAX;
	/// <summary>
	/// A placement holds three stage slots (ActPlacementData.place_stage); each slot's enemy data
	/// (ActPlacementEnData.enemy) holds a pack of ACT_ENEMY_ONE_PACK_MAX enemies.
	/// </summary>
	public const int MAX_PLACE_STAGE			= 3;
	public const int MAX_PLACE_EN_DATA			= ACT_ENEMY_ONE_PACK_MAX;
//状態
	public const int ACT_EXIST_ON				= (int)ACT_EXIST.ON;
	public const int ACT_EXIST_DEAD_WAIT		= (int)ACT_EXIST.DEAD_WAIT;
	public const int ACT_GAME_OVER_OFF			= 0;
	public const int ACT_USE_FALSE				= 0;
	public const int ACT_USE_TRUE				= 1;
	public const int ACT_DBG_MUTEKI_1			= 1;		// 敵無敵(ダメージなし)
	public const int ACT_DBG_MUTEKI_2			= 2;		// 敵無敵(ダメージ表示あり)
	public const byte ACT_EVENT_NUM_NORMAL_ONE	= 1;
//計算
	public const float ACT_FPS					= ACT_MOT_FRAME_RATE;	// 秒→フレーム
	public const float ACT_P_MIN				= 0.001f;	// これより小さい速度は無視
	public const float ACT_CAL_MODEL_SMALL		= 0.001f;	// これより小さい移動は無視
	public const int ACT_STATUS_BASE00			= 100;		// 確率(%)の母数
	/// <summary>
	/// A percentage times this gives a ratio; for example, 25 times 0.01 is 0.25. ACT_STATUS_BASE00
	/// is the matching denominator of 100.
	/// </summary>
	public const float ACT_STATUS_BASE01		= 0.01f;	// パラメータ(%)の倍率
//当たり判定
	public const int ACT_HIT_TARGET_RADIUS_MAX	= 8;
	public const int ACT_HIT_CHARACTER_NUM_TO_FLY_NUM	= 2;
	public const ACT_HIT_TGT ACT_HIT_TYPE_SINGLE			= ACT_HIT_TGT.LONG;
	public const ACT_HIT_TGT ACT_HIT_TYPE_SINGLE_STEALTH	= ACT_HIT_TGT.SHORT;
	public const ACT_DAMAGE_HIT ACT_HIT_TYPE_MUTEKI_0		= ACT_DAMAGE_HIT.MUTEKI;
	public const ACT_ARMOR_TYPE ACT_HIT_TYPE_GENERAL		= ACT_ARMOR_TYPE.BREAK_GUARD;	// 汎用アーマー

	//------------------------------
	// 動的変更不可能パラメータ
	//------------------------------
	// タイミング融通
	public static float DAMAGE_YUKA_TIME		= 1.0f;

	//------------------------------
	// 動的変更可能パラメータ
	//------------------------------
	public static ActLoadParam act_load_param = new ActLoadParam();				// ロードパラメータ
	/// <summary>
	/// In this document only SetTutrialParam sets this to true, and nothing here clears it.
	/// </summary>
	public static bool act_load_param_set_flag = false;		// ロードパラメータが設定済みか
	public static ActResultParam act_result_param = new ActResultParam();			// ロード結果パラメータ
	/// <summary>
	/// These three objects are created once, when the class is first used, and are then reused.
	/// ActDef.Init resets the result and simulator data but leaves act_load_param untouched.
	/// </summary>
	public static ActAct2SimData act_sim_data = new ActAct2SimData();				// シミュレータ２プレイデータ
	
	public static int m_self_id = 0;									// 自分のＩＤ（プレイヤー1は０、プレイヤー２は１）
	/// <summary>
	/// Shared pad state that SetControler rewrites from an input vector.
	/// </summary>
	public static ActPad m_act_pad = new ActPad();
	public static bool m_exit_button_flag = false;
	//-----------------------------------------------------------------------------
	// セット
	//-----------------------------------------------------------------------------
	//ノード名テーブル
	public static string[] s_act_node_name_tbl = new string[] {
		"Export:vector",		//BNS_ROOT	起点
		"Export:tg_hara_ctg",	//BNS_BASE	重心
		"Export:j_kosi",		//BNS_KOSI	腰
		"Export:j_mune_a",		//BNS_MUNE	胸
		"Export:j_buki_l",		//BNS_BUKL	武器・左
		"Export:j_buki_r",		//BNS_BUKR	武器・右
		"Export:buki_coli_top",	//BNS_CHAP	挨拶位置
		"Export:j_buki_top",	//BNS_EFCL	武器の先（左）
		"Export:j_buki_top",	//BNS_EFCR	武器の先（右）
		"Model:buki_coli_top",	//BNS_EFCALL	武器の先（全武器）
		"Export:vector",		//BNS_PLROOT	モデル表示用起点（大きさ比視野用）

		"Export:j_kao",			//BNS_HEAD	頭
		"Export:j_kao",			//BNS_FACEFX	顔起点
		"Export:j_te_l",		//BNS_EFCHL	左手パーティクル
		"Export:j_te_r",		//BNS_EFCHR	右手パーティクル
		"Export:j_te_fl",		//BNS_HOKAL	盾持ち(左)
		"Export:j_te_fr",		//BNS_HOKAR	盾持ち(右)
		"Export:j_te_l",		//BNS_SHDL	シールド貼り付け先
		"Export:j_te_r",		//BNS_SHDR	シールド貼り付け先
		"Export:j_asi_l",		//BNS_EFCFL	エフェクト・足(左)
		"Export:j_asi_r",		//BNS_EFCFR	エフェクト・足(右)
		"Export:j_toe_l",		//BNS_FOOTL	足の甲(左)(砂)
		"Export:j_toe_r",		//BNS_FOOTR	足の甲(右)(砂)
		"Export:j_cau_c",		//BNS_MAINC	メインキャラカウント
		"Export:j_cau_f",		//BNS_FACE	顔
		"Export:j_cau_f",		//python追加	顔（注視点デバッグ用）
		"Export:j_cau_g",		//BNS_GPIVOT	mb_gu_pivot return用
		"Export:j_cau_top",		//BNS_HPSLZ	gauge建て位置（雑魚）
		"Export:j_has_l",		//BNS_HALL	腰（左）
		"Export:j_has_r",		//BNS_HALR	腰（右）
		"Export:",				//BNS_BS_MAX
		"Export:arrow_rot",		//BNS_ARROW	スキル矢印
		"Export:",				//BNS_SKILL_0	スキルハート０
		"Export:",				//BNS_SKILL_1	スキルハート１
		"Export:",				//BNS_SKILL_2	スキルハート２
		"Export:",				//BNS_SKILL_3	スキルハート３
		"Export:",				//BNS_SKILL_4	スキルハート４
		"Model:ench_eff",		//BNS_SPL_0	スペシャル残りパーティクル０
		"Model:ench_eff",		//BNS_SPL_1	スペシャル残りパーティクル１
		"Export:",				//BNS_SPL_2	スペシャル残りパーティクル２
		"Export:",				//BNS_SPL_3	スペシャル残りパーティクル３
		"Export:",				//BNS_SPL_4	スペシャル残りパーティクル４
		"Export:",				//BNS_SPL_5	スペシャル残りパーティクル５
		"Export:",				//BNS_SPL_6	スペシャル残りパーティクル６
		"Export:",				//BNS_SPL_7	スペシャル残りパーティクル７
		"Export:j_kubi_a",		//python追加	首の注視点

		// ローカル座標型
		"Export:j_kosi",		//BNS_LKOSI	腰
		"Export:j_te_l_H",		//BNS_LHL		左手
		"Export:j_te_r_H",		//BNS_LHR		右手
		"Export:j_asi_l_H",		//BNS_LFL		左足
		"Export:j_asi_r_H",		//BNS_LFR		右足
	};

//-----------------------------------------------------------------------------
// ヘルパー
//-----------------------------------------------------------------------------
	public static void DEBUG_BREAK()
	{
		
	}

	// 角度を　-180　～　180 に収める
	public static float MAKEANGLE(float deg)	{ return 0; }
	// 角度を　-π　～　π に収める
	public static float MAKERADIAN(float ang)	{ return 0; }
	// 浮動小数点数の値をクランプする
	public static float Clampf(float val, float min, float max)
	{
		// A value above max becomes max; otherwise a value below min becomes min. So Clampf(5, 0,
		// 3) gives 3 and Clampf(-1, 0, 3) gives 0. A NaN val fails both tests and comes back
		// unchanged.
		if(val > max){ val = max; }
		else if(val < min){ val = min; }
		return val;
	}
	// 整数値をクランプする
	public static int Clampi(int val, int min, int max)
	{
		// This uses the same order as Clampf: the max test runs first, so when min is greater than
		// max, a value above max returns max.
		if(val > max){ val = max; }
		else if(val < min){ val = min; }
		return val;
	}

	// 最大値を求める
	public static float Maxf(float val1, float val2)
	{
		// On a tie, val2 is returned. A NaN in val1 makes the test false, so val2 comes back,
		// while a NaN in val2 is returned as is.
		if(val1 > val2){ return val1; }
		return val2;
	}

	// 最小値を求める
	public static float Minf(float val1, float val2)
	{
		// On a tie, val2 is returned.
		if(val1 < val2){ return val1; }
		return val2;
	}
	// sin
	public static float ActSin(float rad)
	{
		return Mathf.Sin(rad);
	}
	// cos
	public static float ActCos(float rad)
	{
		return Mathf.Cos(rad);
	}
	// acos
	public static float ActACos(float rad)
	{
		// Takes a cosine value in the range -1 to 1 and returns the angle in radians, from 0 to π.
		// Values outside that range give NaN.
		return Mathf.Acos(rad);
	}
	// Sqrt
	public static float ActSqrt(float val)
	{
		// A negative input gives NaN.
		return Mathf.Sqrt(val);
	}
	// AbsFloat
	public static float ActAbsF(float val)
	{
		if(val > 0){ return val; }
		return -val;
	}

	// AbsInt
	public static int ActAbsI(int val)
	{
		if(val > 0){ return val; }
		return -val;
	}
	// ArcTan
	public static float ActATan2(float val1, float val2)
	{
		// val1 is the y term and val2 the x term of Mathf.Atan2, and the result is in radians from
		// -π to π. SetControler passes x then z, so its angle is measured from +z.
		return Mathf.Atan2(val1, val2);
	}
	// int型乱数
	public static int ACT_RAND_I()
	{
		// Unity's integer Random.Range excludes the upper bound, so results run from 0 to
		// int.MaxValue - 1.
		return UnityEngine.Random.Range(0, int.MaxValue);
	}
	// ラジアン角を度に変更
	public static float RADtoDEG(float rad)
	{
		// Multiplying by 360 and dividing by 2 and by 3.141592 is the same as multiplying by
		// 180/3.141592: an input of 3.141592 gives 180, and 1.570796 gives 90.
		return (rad * 360.0f) / 2.0f / 3.141592f;
	}
	// 度をラジアン角に変更
	public static float DEGtoRAD(float deg)
	{
		// This is the inverse of RADtoDEG with the same value for π: 180 gives 3.141592, and 90
		// gives 1.570796.
		return (deg * 2.0f * 3.141592f) / 360.0f;
	}
	// 制御
	public static void SetControler(Vector3 vec)
	{
		//入力ベクトルを８方向に分解する
		m_act_pad.ControlClear();
		// This dead zone applies to each axis and to the vector length. Only x and z are read; y
		// is ignored.
		float min_pow_set = 0.3f;
		// X and z are tested separately, so a diagonal such as (0.5, 0, 0.5) sets both R and U,
		// while (0.2, 0, 0.25) sets no direction flag.
		if(vec.x >= +min_pow_set){ m_act_pad.now[(int)PL_JOY.R] = true; }
		else if(vec.x <= -min_pow_set){ m_act_pad.now[(int)PL_JOY.L] = true; }
		if(vec.z >= +min_pow_set){ m_act_pad.now[(int)PL_JOY.U] = true; }
		else if(vec.z <= -min_pow_set){ m_act_pad.now[(int)PL_JOY.D] = true; }
		// The length test is separate from the axis tests. (0.2, 0, 0.25) has a length of about
		// 0.32, so it sets the rotation even though no direction flag was set.
		if(vec.magnitude > min_pow_set){
			m_act_pad.pad_rot_flag = true;
			// The angle is in degrees, measured from +z toward +x: (0, 0, 1) gives 0, (1, 0, 0)
			// gives 90, and (0.5, 0, 0.5) gives 45.
			m_act_pad.pad_rot = RADtoDEG(ActATan2(vec.x, vec.z));
			// The vector's length is already above 0.3 here, so its normalized form has length 1
			// within float rounding. pad_rot_pow is therefore 1 on every call that reaches this
			// line, whatever the input strength.
			m_act_pad.pad_rot_pow = vec.normalized.magnitude;
		}
	}

	//-----------------------------------------------------------------------------
	// 関数
	//-----------------------------------------------------------------------------

	//-----------------------------------------------------------------------------
	// アクテビで使用する。初期化。
	//-----------------------------------------------------------------------------
	public static void Init()
	{
		// Resets per-run output only; the load parameters and act_load_param_set_flag keep
		// whatever values were set before.
		m_exit_button_flag = false;
		act_result_param.Init();
		act_sim_data.Init();
	}

	//-----------------------------------------------------------------------------
	// アクテビで使用する。
	//-----------------------------------------------------------------------------
	public static object LoadFromBinaryFile(string path)
	{
		// The resource is loaded through ResourceManager and cast with as, so a missing or
		// non-TextAsset resource gives null, and reading bytes then throws NullReferenceException.
		TextAsset a1 = ResourceManager.Load(path) as TextAsset;
		Stream inFile = new MemoryStream(a1.bytes);
		//IFormatterオブジェクトを作成
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f = new BinaryFormatter();

		//読み込んで逆シリアル化する
		object obj1 = f.Deserialize(inFile);
		inFile.Close();

		a1 = null;

		// The result is returned as object, so the caller casts it to the expected type. That type
		// must be marked Serializable for BinaryFormatter, as ActBinaryData is.
		return obj1;
	}

	//-----------------------------------------------------------------------------
	// ＳＥを再生　３Ｄ位置ナシ
	//-----------------------------------------------------------------------------
	public static void SOUND_PlaySE_NoPos(ACT_SE_ID se)
	{
		// With no camera, nothing plays; with one, the sound is placed at the camera's position.
		if(ActMain.m_camera != null){
			SOUND_PlaySE(se, ActMain.m_camera.transform.position);
		}
	}

	///-----------------------------------------------------------------------------
	// ＳＥを再生　３Ｄ位置アリ
	//-----------------------------------------------------------------------------
	public static void SOUND_PlaySE(ACT_SE_ID se, Vector3 pos)
	{
		// A debug switch in ActMain.DBGPRM turns off every sound effect played through this
		// method, including those routed here from SOUND_PlaySE_NoPos.
		if(!ActMain.DBGPRM.SOUND_SE_OFF){
			//--------鳴らす
			//１．リソースからＳＥのＩＤで鳴らす
			string path = ActLoadData.GetFilePath(se);
			// ActLoadData turns the SE id into a resource path, and SEManager returns the object
			// to play. A null result skips playback.
			GameObject obj = SEManager.LoadSeInstantiate(path);
			if(obj != null){
				obj.audio.Play();
				obj.transform.position = pos;
				//--------再生完了したら終了するインスタンスを作る
				ActSePlayAutoDestroy se_play = obj.AddComponent( typeof(ActSePlayAutoDestroy) ) as ActSePlayAutoDestroy;
				se_play.m_instance = obj;
			}else{
				DEBUG_BREAK();
			}
		}
	}

	public static void SetTutrialParam(ACT_TUTRIAL_MODE tutrial_mode, Dictionary<string, object> dict)
	{
	    // The tutorial runs as a single player in slot 0, so the own ID, self_id and player_count
	    // are fixed here rather than read from the dictionary.
	    m_self_id = 0;
	    // load is a reference to the shared static object, so every write below changes
	    // ActDef.act_load_param directly.
	    ActLoadParam load = act_load_param;
        load.tutrial_mode = tutrial_mode;
        act_load_param_set_flag = true;
        load.player_count = 1;
        load.self_id = 0;
        // The start time is the device's local clock at setup.
        load.start_time = System.DateTime.Now;
		SetPlayerParam(0, dict);
		// Every slot from 1 to ACT_PLAYER_MAX - 1 is marked unused and given the NINJA job, so
		// those slots hold a defined job value even though no player is there.
		for(int i=load.player_count; i<ActDef.ACT_PLAYER_MAX; i++){
			load.player_flag[i] = 0;
			load.player[i].actplay_job_id = (int)ACT_PLAYER_JOB.NINJA;
		}
		// 宝箱設定
		for(int t=0; t<ActDef.ACT_KAISOU_MAX; t++){
			// Each chest entry on every floor is reset through its own Init, reusing the objects
			// allocated by the ActLoadParam constructor.
			for(int i=0; i<ActDef.ACT_TAKARA_COUNT_MAX; i++){
				load.takara[t,i].Init();
			}
		}
	}

	/// <summary>
	/// Copies one player's data into slot iNo. iNo must be 0 to ACT_PLAYER_MAX - 1, or the array
	/// writes throw IndexOutOfRangeException. Every key read below must be present, or the
	/// Dictionary indexer throws KeyNotFoundException. Convert turns a null value into 0 (or an
	/// empty string for user_name), and a non-numeric string throws FormatException.
	/// </summary>
	public static void SetPlayerParam(int iNo, Dictionary<string, object> player)
	{
		// ロードパラメータセット
		act_load_param.player_flag[iNo] = 1;

		// pl_data refers to the object already in the slot, so fields are overwritten in place,
		// and any field not assigned here keeps its previous value.
		ActLoadParamPlayer pl_data = act_load_param.player[iNo];

		pl_data.ghost = false;
		pl_data.user_name = Convert.ToString(player["user_name"]);
		pl_data.actplay_job_id = Convert.ToInt32(player["job"]);
		pl_data.skill_server_id[(int)ACT_PL_SKILL_NO.BASE] = Convert.ToInt32(player["skill_base_id"]);
		pl_data.skill_server_id[(int)ACT_PL_SKILL_NO._1] = Convert.ToInt32(player["skill_1_id"]);
		pl_data.skill_server_id[(int)ACT_PL_SKILL_NO._2] = Convert.ToInt32(player["skill_2_id"]);
		pl_data.skill_server_id[(int)ACT_PL_SKILL_NO._3] = Convert.ToInt32(player["skill_3_id"]);
		pl_data.skill_server_id[(int)ACT_PL_SKILL_NO._4] = Convert.ToInt32(player["skill_4_id"]);
		pl_data.skill_server_id[(int)ACT_PL_SKILL_NO._5] = Convert.ToInt32(player["skill_5_id"]);
		pl_data.skill_server_id[(int)ACT_PL_SKILL_NO._6] = Convert.ToInt32(player["skill_6_id"]);
		// Each server skill ID is mapped to an action skill ID through the table in
		// CActPlayerSkillIdData. An ID missing from the table becomes NO_SET instead of throwing.
		for (int skill_idx = 0; skill_idx < (int)ACT_PL_SKILL_NO.MAX; skill_idx++)
		{
		    ACT_PL_SKILL pl_skill;
		    if(CActPlayerSkillIdData.m_SkillIdToActSkillId.ContainsKey(pl_data.skill_server_id[skill_idx]) == true)
                pl_skill = CActPlayerSkillIdData.m_SkillIdToActSkillId[pl_data.skill_server_id[skill_idx]];
            else
                pl_skill = ACT_PL_SKILL.NO_SET;
		    pl_data.skill[skill_idx] = pl_skill;
		}
		
		//スキルアイテムの数
		pl_data.skill_item_count[(int)ACT_PL_SKILL_NO.BASE] = -1;	//基本は数なし
		pl_data.skill_item_count[(int)ACT_PL_SKILL_NO._1] = Convert.ToInt32(player["skill_1_count"]);
		pl_data.skill_item_count[(int)ACT_PL_SKILL_NO._2] = Convert.ToInt32(player["skill_2_count"]);
		pl_data.skill_item_count[(int)ACT_PL_SKILL_NO._3] = Convert.ToInt32(player["skill_3_count"]);
		pl_data.skill_item_count[(int)ACT_PL_SKILL_NO._4] = Convert.ToInt32(player["skill_4_count"]);
		pl_data.skill_item_count[(int)ACT_PL_SKILL_NO._5] = Convert.ToInt32(player["skill_5_count"]);
		pl_data.skill_item_count[(int)ACT_PL_SKILL_NO._6] = Convert.ToInt32(player["skill_6_count"]);
		//スキル効果
		pl_data.skill_effect[(int)ACT_PL_SKILL_NO.BASE] = Convert.ToInt32(player["skill_base_effect"]);
		pl_data.skill_effect[(int)ACT_PL_SKILL_NO._1] = Convert.ToInt32(player["skill_1_effect"]);
		pl_data.skill_effect[(int)ACT_PL_SKILL_NO._2] = Convert.ToInt32(player["skill_2_effect"]);
		pl_data.skill_effect[(int)ACT_PL_SKILL_NO._3] = Convert.ToInt32(player["skill_3_effect"]);
		pl_data.skill_effect[(int)ACT_PL_SKILL_NO._4] = Convert.ToInt32(player["skill_4_effect"]);
		pl_data.skill_effect[(int)ACT_PL_SKILL_NO._5] = Convert.ToInt32(player["skill_5_effect"]);
		pl_data.skill_effect[(int)ACT_PL_SKILL_NO._6] = Convert.ToInt32(player["skill_6_effect"]);
		//スキルレベル
		pl_data.skill_lv[(int)ACT_PL_SKILL_NO.BASE] = Convert.ToInt32(player["skill_base_level"]);
		pl_data.skill_lv[(int)ACT_PL_SKILL_NO._1] = Convert.ToInt32(player["skill_1_level"]);
		pl_data.skill_lv[(int)ACT_PL_SKILL_NO._2] = Convert.ToInt32(player["skill_2_level"]);
		pl_data.skill_lv[(int)ACT_PL_SKILL_NO._3] = Convert.ToInt32(player["skill_3_level"]);
		pl_data.skill_lv[(int)ACT_PL_SKILL_NO._4] = Convert.ToInt32(player["skill_4_level"]);
		pl_data.skill_lv[(int)ACT_PL_SKILL_NO._5] = Convert.ToInt32(player["skill_5_level"]);
		pl_data.skill_lv[(int)ACT_PL_SKILL_NO._6] = Convert.ToInt32(player["skill_6_level"]);
		//スキルのタイプ
		pl_data.skill_num_type[(int)ACT_PL_SKILL_NO.BASE] = (ACT_SKILL_NUM_TYPE)Convert.ToInt32(player["skill_base_num_type"]);
		pl_data.skill_num_type[(int)ACT_PL_SKILL_NO._1] = (ACT_SKILL_NUM_TYPE)Convert.ToInt32(player["skill_1_num_type"]);
		pl_data.skill_num_type[(int)ACT_PL_SKILL_NO._2] = (ACT_SKILL_NUM_TYPE)Convert.ToInt32(player["skill_2_num_type"]);
		pl_data.skill_num_type[(int)ACT_PL_SKILL_NO._3] = (ACT_SKILL_NUM_TYPE)Convert.ToInt32(player["skill_3_num_type"]);
		pl_data.skill_num_type[(int)ACT_PL_SKILL_NO._4] = (ACT_SKILL_NUM_TYPE)Convert.ToInt32(player["skill_4_num_type"]);
		pl_data.skill_num_type[(int)ACT_PL_SKILL_NO._5] = (ACT_SKILL_NUM_TYPE)Convert.ToInt32(player["skill_5_num_type"]);
		pl_data.skill_num_type[(int)ACT_PL_SKILL_NO._6] = (ACT_SKILL_NUM_TYPE)Convert.ToInt32(player["skill_6_num_type"]);
		//スキルのタイプ
		pl_data.skill_type[(int)ACT_PL_SKILL_NO.BASE] = ACT_SKILL_TYPE.SKILL;
		pl_data.skill_type[(int)ACT_PL_SKILL_NO._1] = (ACT_SKILL_TYPE)Convert.ToInt32(player["skill_1_type"]);
		pl_data.skill_type[(int)ACT_PL_SKILL_NO._2] = (ACT_SKILL_TYPE)Convert.ToInt32(player["skill_2_type"]);
		pl_data.skill_type[(int)ACT_PL_SKILL_NO._3] = (ACT_SKILL_TYPE)Convert.ToInt32(player["skill_3_type"]);
		pl_data.skill_type[(int)ACT_PL_SKILL_NO._4] = (ACT_SKILL_TYPE)Convert.ToInt32(player["skill_4_type"]);
		pl_data.skill_type[(int)ACT_PL_SKILL_NO._5] = (ACT_SKILL_TYPE)Convert.ToInt32(player["skill_5_type"]);
		pl_data.skill_type[(int)ACT_PL_SKILL_NO._6] = (ACT_SKILL_TYPE)Convert.ToInt32(player["skill_6_type"]);
		//スキルのＳＰ消費量
		pl_data.skill_use_sp[(int)ACT_PL_SKILL_NO.BASE] = Convert.ToInt32(player["skill_base_use_sp"]);
		pl_data.skill_use_sp[(int)ACT_PL_SKILL_NO._1] = Convert.ToInt32(player["skill_1_use_sp"]);
		pl_data.skill_use_sp[(int)ACT_PL_SKILL_NO._2] = Convert.ToInt32(player["skill_2_use_sp"]);
		pl_data.skill_use_sp[(int)ACT_PL_SKILL_NO._3] = Convert.ToInt32(player["skill_3_use_sp"]);
		pl_data.skill_use_sp[(int)ACT_PL_SKILL_NO._4] = Convert.ToInt32(player["skill_4_use_sp"]);
		pl_data.skill_use_sp[(int)ACT_PL_SKILL_NO._5] = Convert.ToInt32(player["skill_5_use_sp"]);
		pl_data.skill_use_sp[(int)ACT_PL_SKILL_NO._6] = Convert.ToInt32(player["skill_6_use_sp"]);
		pl_data.lv = Convert.ToInt32(player["level"]);
		pl_data.param.hp = Convert.ToInt32(player["hp"]);
		pl_data.param.sp = Convert.ToInt32(player["sp"]);
		pl_data.param.sp_rcv = Convert.ToSingle(player["sp_rcv"]);
		pl_data.param.physical_at = Convert.ToSingle(player["atc"]);
		pl_data.param.physical_df = Convert.ToSingle(player["df"]);
		pl_data.param.magic_at = Convert.ToSingle(player["atc"]);
		pl_data.param.magic_df = Convert.ToSingle(player["mdf"]);
		// hit and dodge are always set to 0 rather than read from the dictionary.
		pl_data.param.hit = 0;
		pl_data.param.dodge = 0;
		pl_data.param.critical = Convert.ToInt32(player["crt"]);
		pl_data.param.run_speed = Convert.ToSingle(player["spd"]);
		pl_data.model_lv = Convert.ToInt32(player["protector_type"]);
		// buki_l_lv and buki_r_lv both come from "weapon_type", so both hands get the same level.
		pl_data.buki_l_lv = Convert.ToInt32(player["weapon_type"]);
		pl_data.buki_r_lv = Convert.ToInt32(player["weapon_type"]);
		// Status arrays are indexed by the enum value minus one, so a status whose value is 1
		// lands at index 0. The durability and attack arrays use the same mapping.
		pl_data.slot_data.st_param.durability[(int)ACT_STATUS.GIDDNESS-1] = Convert.ToInt32(player["tolerance_giddiness"]);	//気絶耐性
		pl_data.slot_data.st_param.durability[(int)ACT_STATUS.POISON-1] = Convert.ToInt32(player["tolerance_poison"]);	//毒状態耐性
		pl_data.slot_data.st_param.durability[(int)ACT_STATUS.FLINCHES-1] = Convert.ToInt32(player["tolerance_flinches"]);	//怯み耐性
		pl_data.slot_data.st_param.durability[(int)ACT_STATUS.PARALYSIS-1] = Convert.ToInt32(player["tolerance_paralysis"]);//麻痺耐性
		pl_data.slot_data.st_param.durability[(int)ACT_STATUS.FREEZE-1] = Convert.ToInt32(player["tolerance_freeze"]);		//凍結耐性
		pl_data.slot_data.st_param.durability[(int)ACT_STATUS.SWOON-1] = Convert.ToInt32(player["tolerance_swoon"]);		//昏睡状態耐性
		pl_data.slot_data.st_param.durability[(int)ACT_STATUS.SLEEP-1] = Convert.ToInt32(player["tolerance_sleep"]);		//睡眠状態耐性
		pl_data.slot_data.st_param.durability[(int)ACT_STATUS.BURN-1] = Convert.ToInt32(player["tolerance_burn"]);			//火傷状態耐性
		pl_data.slot_data.st_param.durability[(int)ACT_STATUS.KB-1] = Convert.ToInt32(player["tolerance_kb"]);		//ノックバック耐性
		pl_data.slot_data.st_param.durability[(int)ACT_STATUS.CURSE-1] = Convert.ToInt32(player["tolerance_curse"]);			//呪禁状態耐性
		pl_data.slot_data.st_param.attack[(int)ACT_STATUS.GIDDNESS-1] = Convert.ToInt32(player["atc_giddiness"]);			//気絶
		pl_data.slot_data.st_param.attack[(int)ACT_STATUS.POISON-1] = Convert.ToInt32(player["atc_poison"]);			//毒
		pl_data.slot_data.st_param.attack[(int)ACT_STATUS.FLINCHES-1] = Convert.ToInt32(player["atc_flinches"]);			//怯み
		pl_data.slot_data.st_param.attack[(int)ACT_STATUS.PARALYSIS-1] = Convert.ToInt32(player["atc_paralysis"]);		//麻痺
		pl_data.slot_data.st_param.attack[(int)ACT_STATUS.FREEZE-1] = Convert.ToInt32(player["atc_freeze"]);			//凍結
		pl_data.slot_data.st_param.attack[(int)ACT_STATUS.SWOON-1] = Convert.ToInt32(player["atc_swoon"]);				//昏睡
		pl_data.slot_data.st_param.attack[(int)ACT_STATUS.SLEEP-1] = Convert.ToInt32(player["atc_sleep"]);				//睡眠
		pl_data.slot_data.st_param.attack[(int)ACT_STATUS.BURN-1] = Convert.ToInt32(player["atc_burn"]);				//火傷
		pl_data.slot_data.st_param.attack[(int)ACT_STATUS.KB-1] =  Convert.ToInt32(player["atc_kb"]);			//ノックバック
		pl_data.slot_data.st_param.attack[(int)ACT_STATUS.CURSE-1] = Convert.ToInt32(player["atc_curse"]);			//呪禁
		//ステータス効果量
		for (int i = 0; i < ATK_HANYOU_MAX; i++)
		{
            // Recovery and duration for all ATK_HANYOU_MAX (10) entries are cleared rather than
            // read from the dictionary.
            pl_data.slot_data.st_param.recover[i] = 0.0f;
            pl_data.slot_data.st_param.time[i] = 0;
		}
		//属性効果量
		pl_data.slot_data.attribute.add_val[(int)ATK_EL.FIRE-1] = (Convert.ToInt32(player["fire"]));		//炎属性合計
		pl_data.slot_data.attribute.add_val[(int)ATK_EL.AQUA-1] = (Convert.ToInt32(player["water"]));		//水
		pl_data.slot_data.attribute.add_val[(int)ATK_EL.WIND-1] = (Convert.ToInt32(player["wind"]));			//風
		pl_data.slot_data.attribute.add_val[(int)ATK_EL.THUNDER-1] = (Convert.ToInt32(player["thunder"]));		//雷
		//属性週期
		for (int i = 0; i < 4; i++)
		{
		    // The first four entries of week_val are zeroed. The count is a literal 4 rather than
		    // a named constant.
		    pl_data.slot_data.attribute.week_val[i] = 0;
		}

		// The "play_count" value is stored in shutugeki.
		pl_data.world_id = Convert.ToInt32(player["world_id"]);
		pl_data.user_id = Convert.ToInt32(player["user_id"]);
		pl_data.shutugeki = Convert.ToInt32(player["play_count"]);
		pl_data.revival = Convert.ToInt32(player["revival"]);
		pl_data.hp_auto = Convert.ToInt32(player["hp_auto"]);
		pl_data.hp_auto_type = Convert.ToInt32(player["hp_auto_type"]);
		pl_data.hp_rcv = Convert.ToInt32(player["hp_rcv"]);
	}

};
