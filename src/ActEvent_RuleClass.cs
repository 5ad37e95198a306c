/*
 * Defines the payloads of action events as plain value structs with no methods: ActEventBase holds
 * an event id, a byte unique id, flags and the sending player's id, and each ActEvent_* struct
 * holds the fields of one kind of event. Many name a character by a type plus an index, or by a
 * player index. Because these are value types, assigning one copies its fields, but the array in
 * ActEvent_SYNC_INIT_ALL stays shared by reference. That array's MarshalAs attribute makes interop
 * marshaling lay it out inline with a fixed number of elements.
 */
using UnityEngine;

public struct ActEventBase
{
	/// <summary>
	/// unique_id is a byte, so it only spans 0 to 255, and incrementing it past 255 wraps to 0 in
	/// C#'s default unchecked context.
	/// </summary>
	public byte unique_id;
	public ACT_EVENT id;
	public ACT_EVENT_FLAG flag;
	public int send_player_id;
}

public struct ActEvent_NONE
{
	/// <summary>
	/// With no payload to carry, this struct still declares one member, a single byte.
	/// </summary>
	public byte dummy;
}

public struct ActEvent_SKILL_CHANGE
{
	public ACT_SKILL_SET_TYPE skill_set_type;
}

public struct ActEvent_MOVE
{
	public ACT_CHARA_TYPE chara_type;
	public int chara_idx;
	public MANI_MOVE_TYPE move_type;
	public Vector3 tgt_pos;
	public float speed;
	public float rot_y;
	public Vector3 hosei_pos;
};

public struct ActEvent_ATTACK
{
	public ACT_CHARA_TYPE chara_type;
	public int chara_idx;
	/// <summary>
	/// attack_type is a plain int rather than an enum, so the reader must know which attack enum
	/// the number belongs to; for example, 0 is ATTACK_MARU in MANI_ATTACK_TYPE_PL.
	/// </summary>
	public int attack_type;
	public float rot_y;
	public float pad_rot_y;
	public int wait_time;
	public int hp_state;
	public byte pad_rot_nutral;
	public ACT_CHARA_TYPE tgt_chara_type;
	public int tgt_chara_idx;
	public ACT_NODE tgt_chara_node;
};

public struct ActEvent_DAMAGE
{
	public ACT_CHARA_TYPE chara_type;
	public int chara_idx;
	public ACT_CHARA_TYPE damage_chara_type;
	public int damage_chara_idx;
	public int attack_uniq;
	public int attack_char_id;
	public int attack_hit_id;
	public float hukitobi_rot_y;
	public bool force_zero;
	public ACT_BUKI_ENC buki_enc;
	public ACT_BUKI_ENC enchant_hit;
	public int damage;
	public int damage_rand;
	public ACT_DAMAGE_TYPE damage_type;
	public byte drain;
	public ACT_GUARD_FLAG guard_type;
	public ACT_FB_TYPE fb_type;
	public bool s_armor;
	public byte yarare_atk_prob;
	public ACT_PL_SKILL skill_id;
	/// <summary>
	/// Each status-effect parameter is one byte, so its value is limited to 0 to 255.
	/// </summary>
	public byte st_param_stagger;
	public byte st_param_poison;
	public byte st_param_flinch;
	public byte st_param_paralysis;
	public byte st_param_freeze;
	public byte st_param_stun;
	public byte st_param_sleep;
	public byte st_param_burn;
	public byte st_param_kb;
	public byte st_param_curse;
};

public struct ActEvent_ATTACK_BOSS
{
	public int chara_idx;
	public int attack_type;
	public int attack_uniq;
	/// <summary>
	/// Ten numbered int slots take the place of an array, which keeps the struct a fixed-size value
	/// without the MarshalAs attribute that ActEvent_SYNC_INIT_ALL needs.
	/// </summary>
	public int hanyou_0;
	public int hanyou_1;
	public int hanyou_2;
	public int hanyou_3;
	public int hanyou_4;
	public int hanyou_5;
	public int hanyou_6;
	public int hanyou_7;
	public int hanyou_8;
	public int hanyou_9;
};

public struct ActEvent_ATTACK_BOSS_CHECK
{
	public int player_idx;
	public int boss_idx;
	public ACT_SYNC_ATTACK_STATE sync_attack_state;
	/// <summary>
	/// The same attack_uniq field appears in ActEvent_ATTACK_BOSS, ActEvent_ATTACK_BOSS_SYNC and
	/// both damage payloads, giving these events a shared number to match on.
	/// </summary>
	public int attack_uniq;
	public int tgt_idx;
};

public struct ActEvent_ATTACK_BOSS_SKIP
{
	public int player_idx;
	public int boss_idx;
};

public struct ActEvent_ATTACK_BOSS_SYNC
{
	public int chara_idx;
	public int attack_uniq;
};

public struct ActEvent_ATTACK_BOSS_SYNC_OK
{
	public int chara_idx;
};

public struct ActEvent_ATTACK_BOSS_SYNC_END_OK
{
	public int chara_idx;
};

/// <summary>
/// This is close to ActEvent_DAMAGE but not the same layout: force_zero is an int here and a bool
/// there, this struct adds damage_parts, chance_damage_off and is_raid_dead, it lacks guard_type
/// and yarare_atk_prob, and s_armor comes before fb_type, so code must map between the two by field
/// name, not by position.
/// </summary>
public struct ActEvent_DAMAGE_BOSS
{
	public ACT_CHARA_TYPE chara_type;
	public int chara_idx;
	public ACT_CHARA_TYPE damage_chara_type;
	public int damage_chara_idx;
	public int attack_uniq;
	public int attack_char_id;
	public int attack_hit_id;
	public float hukitobi_rot_y;
	public int force_zero;
	public int damage_parts;
	public ACT_BUKI_ENC buki_enc;
	public ACT_BUKI_ENC enchant_hit;
	public int damage;
	public int damage_rand;
	public ACT_DAMAGE_TYPE damage_type;
	public byte drain;
	public bool s_armor;
	public ACT_FB_TYPE fb_type;
	public ACT_PL_SKILL skill_id;
	public bool chance_damage_off;
	public bool is_raid_dead;
	public byte st_param_stagger;
	public byte st_param_poison;
	public byte st_param_flinch;
	public byte st_param_paralysis;
	public byte st_param_freeze;
	public byte st_param_stun;
	public byte st_param_sleep;
	public byte st_param_burn;
	public byte st_param_kb;
	public byte st_param_curse;
};


public struct ActEvent_DEAD
{
	public ACT_CHARA_TYPE chara_type;
	public int chara_idx;
};

public struct ActEvent_ALIVE
{
	public ACT_CHARA_TYPE chara_type;
	public int chara_idx;
	public int resurrect_use_idx;
};

public struct ActEvent_DEAD_WAIT
{
	public ACT_CHARA_TYPE chara_type;
	public int chara_idx;
};

public struct ActEvent_SET_POS
{
	public ACT_CHARA_TYPE chara_type;
	public int chara_idx;
	public Vector3 pos;
	public float rot_y;
};

public struct ActEvent_EN_AI
{
	public ACT_CHARA_TYPE chara_type;
  	public int chara_idx;
	public float ai_think_timer;
	public ACT_AI_KYORI_TYPE ai_kyori_type;	// 0…遠い 1…近い
	public int ai_hp_action;					// 現在HP帯の行動
	public int ai_act_no;						// AI通常行動　※番号=行動
	public ACT_EX_PLAY_STATE ai_ex_play;		// スペシャル行動実行
	public int ai_ex_no;						// スペシャル行動　通常行動ナシ、とか条件を絞った特殊行動とか
	public int ai_ex_play_idx;					// スペシャル行動用の再生中の行動
	public float ai_ex_counter;					// スペシャル行動　汎用   時間、攻撃可能通知、とか
	public int ai_act_end;
	public int think_player_id;
};

public struct ActEvent_TAKARA_GET
{
	/// <summary>
	/// These byte indices can only address 0 to 255, and the same holds for the heal-stone payload
	/// below.
	/// </summary>
	public byte takara_idx;
	public byte idx;
};

public struct ActEvent_HEAL_STONE_GET
{
	public byte heal_stone_idx;
	public byte idx;
};

public struct ActEvent_GMK_SWITCH
{
	public int player_idx;
	public int switch_idx;
};

public struct ActEvent_SYNC_INIT
{
	public int player_idx;
	public int act_job_id;
};

public struct ActEvent_SYNC_INIT_ALL
{
	public int tower;
	public int kaisou;
	/// <summary>
	/// The attribute fixes the marshaled array at ActDef.ACT_PLAYER_MAX elements, but the managed
	/// field is still a reference that is null by default and must be allocated before marshaling.
	/// </summary>
	[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = ActDef.ACT_PLAYER_MAX)]
	public ACT_PL_JOB[] job;
};

public struct ActEvent_SYNC_START
{
	public int player_idx;
};

public struct ActEvent_EXIT
{
	public int player_idx;
};

public struct ActEvent_GAME_OVER
{
	public int player_idx;
};

public struct ActEvent_CLEAR_OK
{
	public int player_idx;
};

public struct ActEvent_CLEAR_MAHOU
{
	public int player_idx;
};

public struct ActEvent_START_TIME
{
	public long time_tick;
};

public struct ActEvent_CHAT
{
	public int player_idx;
	public ACT_CHAT_ID chat_id;
};

public struct ActEvent_FLY_HIT_COUNT
{
	public int fly_idx;
};

public struct ActEvent_CONTINUE_FRIEND_SEND
{
	public int player_idx;
	public int resurrect_use_idx;
	public int ok_flag;
};

/// <summary>
/// The fields are identical to the SEND payload, and ok_flag is an int rather than a bool.
/// </summary>
public struct ActEvent_CONTINUE_FRIEND_RECV
{
	public int player_idx;
	public int resurrect_use_idx;
	public int ok_flag;
};

public struct ActEvent_RAID_DEAD_OK
{
	public int chara_idx;
};

public struct ActEvent_HELP_CALL
{
	public int player_idx;
	public int chat_id;
};

public struct ActEvent_DEBUG_SKILL_CHANGE
{
	/// <summary>
	/// The seven skill stocks, 0 to 6, are separate fields instead of an array.
	/// </summary>
	public ACT_PL_SKILL skill_stock_0;
	public ACT_PL_SKILL skill_stock_1;
	public ACT_PL_SKILL skill_stock_2;
	public ACT_PL_SKILL skill_stock_3;
	public ACT_PL_SKILL skill_stock_4;
	public ACT_PL_SKILL skill_stock_5;
	public ACT_PL_SKILL skill_stock_6;
};

public struct ActEvent_COMBO_SKILL
{
	public ACT_PL_SKILL skill_id;
	public ACT_SKILL_WAKU skill_waku;
};

public struct ActEvent_CHANGE_TGT
{
	public ACT_CHARA_TYPE chara_type;
	public int chara_idx;
	public int player_idx;
};

public struct ActEvent_CHANGE_TGT_YOYAKU
{
	public ACT_CHARA_TYPE chara_type;
	public int chara_idx;
	public int player_idx;
};

public struct ActEvent_IKARI
{
	public ACT_CHARA_TYPE chara_type;
	public int chara_idx;
	public int player_idx;
	public ACT_IKARI_TGT ikari_tgt;
	public int ikari;
};

public struct ActEvent_DOOR_IN_OPEN
{
	public int kaisou;
};

public struct ActEvent_NEXT_IN
{
	public int chara_idx;
};

public struct ActEvent_IDLE
{
	public ACT_CHARA_TYPE chara_type;
	public int chara_idx;
};

public struct ActEvent_HANYOU
{
	public ACT_EVENT_HANYOU_TYPE type;
	/// <summary>
	/// The single int payload is read according to type.
	/// </summary>
	public int hanyou;
};

public struct ActLoadItemData
{
	public int is_appear;
	public int uid;
};

public struct ActLoadRaidBossData
{
	public float mhp;		// 最大HP
	public float hp;		// 現在HP
	public float physical_at;
	public float physical_df;
	public float magic_at;
	public float magic_df;
};
