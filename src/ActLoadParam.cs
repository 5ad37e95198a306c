/*
 * Plain data holders for a character's loaded parameters. ActParamData carries the core stats and
 * serializes them in a fixed order. The slot, status and attribute classes only allocate arrays
 * sized by their enums. ActLoadParamPlayer gathers one player's identity, seven skill slots, level
 * and these parameter objects, and ActLoadTakaraData describes one treasure entry with an Init
 * that resets it.
 */
using System;
using UnityEngine;


/// <summary>
/// パラメータ情報
/// </summary>
[Serializable]
public class ActParamData : ActBinaryData
{
	public int		hp;					///< HP
	public int		sp;					///< SP
	public float	sp_rcv;				///< SP回復
	public float	physical_at;		///< 物理攻撃力
	public float	physical_df;		///< 物理防御力
	public float	magic_at;			///< 魔法攻撃力
	public float	magic_df;			///< 魔法防御力
	public float	hit;				///< 命中率
	public float	dodge;				///< 回避率
	public float	critical;			///< クリティカル (倍率)
	public float	run_speed;			///< 移動速度
	
	/// <summary>
    /// パラメーターを指定してインスタンスを初期化する。
    /// </summary>
    public ActParamData()
	{
	}
	
	public ActParamData(int _hp, int _sp, float _sp_rcv, float _physical_at, float _physical_df,
						float _magic_at, float _magic_df, float _hit, float _dodge, float _critical,
						float _run_speed)
	{
		hp = _hp;
		sp = _sp;
		sp_rcv = _sp_rcv;
		physical_at = _physical_at;
		physical_df = _physical_df;
		magic_at = _magic_at;
		magic_df = _magic_df;
		hit = _hit;
		dodge = _dodge;
		critical = _critical;
		run_speed = _run_speed;
	}

	/// <summary>
	/// Zeroes every stat in place, keeping the same instance for anything that already references
	/// it.
	/// </summary>
	public void Clear()
	{
		hp = 0;
		sp = 0;
		sp_rcv = 0.0f;
		physical_at = 0.0f;
		physical_df = 0.0f;
		magic_at = 0.0f;
		magic_df = 0.0f;
		hit = 0.0f;
		dodge = 0.0f;
		critical = 0.0f;
		run_speed = 0.0f;
	}
	
	
	/// <summary>
	/// Writes two int32 values (hp, sp) followed by nine floats. TextRead reads them back in the
	/// same order, so adding a field means changing both methods.
	/// </summary>
	public override void TextWrite(TextWriter tw)
	{
		tw.WriteInt32(hp);
		tw.WriteInt32(sp);
		tw.WriteFloat(sp_rcv);
		tw.WriteFloat(physical_at);
		tw.WriteFloat(physical_df);
		tw.WriteFloat(magic_at);
		tw.WriteFloat(magic_df);
		tw.WriteFloat(hit);
		tw.WriteFloat(dodge);
		tw.WriteFloat(critical);
		tw.WriteFloat(run_speed);
	}

	public override void TextRead(TextReader tr)
	{
		hp = tr.ReadInt32();
		sp = tr.ReadInt32();
		sp_rcv = tr.ReadFloat();
		physical_at = tr.ReadFloat();
		physical_df = tr.ReadFloat();
		magic_at = tr.ReadFloat();
		magic_df = tr.ReadFloat();
		hit = tr.ReadFloat();
		dodge = tr.ReadFloat();
		critical = tr.ReadFloat();
		run_speed = tr.ReadFloat();
	}
}



public class ActParamSlotData
{
	/// <summary>
	/// The length comes from ACT_KILL_TYPE.NUM, not from the literal in the trailing note, so the
	/// two agree only while the enum keeps that count.
	/// </summary>
	public int[]			killer_hosei;	// [9]
	/// <summary>
	/// enc_prob is the only array in this class with a literal size, four.
	/// </summary>
	public int[]			enc_prob;		// [4]
	public int[]			ability;		// [7]
	public ActStParamData	st_param;
	public ActAttributeData attribute;
	
	public ActParamSlotData()
	{
		killer_hosei = new int[(int)ACT_KILL_TYPE.NUM];
		enc_prob = new int[4];
		ability = new int[(int)ACT_ABILITY.NUM];
		st_param = new ActStParamData();
		attribute = new ActAttributeData();
	}
}




public class ActStParamData
{
	/// <summary>
	/// All four arrays share the length ACT_PL_STATUS_KIND.NUM, so one index addresses the same
	/// status kind in each of them.
	/// </summary>
	public int[]		durability;	//[10],
    public float[]		recover;	//[10],
    public int[]		time;		//[10],
    public int[]		attack;		//[10]	
	
	public ActStParamData()
	{
		durability = new int[(int)ACT_PL_STATUS_KIND.NUM];
		recover = new float[(int)ACT_PL_STATUS_KIND.NUM];
		time = new int[(int)ACT_PL_STATUS_KIND.NUM];
		attack = new int[(int)ACT_PL_STATUS_KIND.NUM];
	}
}



public class ActAttributeData
{
	/// <summary>
	/// Both arrays are sized and indexed by ACT_ELEMENT.
	/// </summary>
	public int[]			add_val;		// [4]
	public int[]			week_val;		// [4]
	
	public ActAttributeData()
	{
		add_val = new int[(int)ACT_ELEMENT.NUM];
		week_val = new int[(int)ACT_ELEMENT.NUM];
	}
}




/// <summary>
/// パラメータ情報
/// </summary>
public class ActLoadParamPlayer
{	
	public int					actplay_job_id;
	public bool					ghost = false;
    public ACT_PLAYER_LEVEL		test_level;
    public int[]				skill_server_id;
	public ACT_PL_SKILL[]		skill;
	public int[]				skill_item_count;
	public int					lv;
	public ActParamData			param;
	public ActParamSlotData		slot_data;
	public ACT_BUKI_ENC			enchant;
	

	public string				user_name;
	public int					world_id;
	public int					user_id;
	
	public int					model_lv = 0;							// 0から3
	public int					buki_l_lv = 0;							// 0から3
	public int					buki_r_lv = 0;							// 0から3
	
	public int					shutugeki;
	
	public int[]				skill_effect;
	public int[]				skill_lv;
	public ACT_SKILL_NUM_TYPE[]	skill_num_type;
	public ACT_SKILL_TYPE[]		skill_type;
	public int[]				skill_use_sp;
	
	public int					revival;
	
	public int					hp_auto;		// 体力回復アイテム・自動使用
	public int					hp_auto_type;	// 体力回復アイテム・自動使用・種類
	public int					hp_rcv;			// 体力回復アイテム・回復
	
	public ActLoadParamPlayer()
	{
		// All eight skill arrays get seven entries, so code that walks them in parallel can use
		// one index bound.
		skill_server_id = new int[7];
		skill = new ACT_PL_SKILL[7];
		skill_item_count = new int[7];

		skill_effect = new int[7];
		skill_lv = new int[7];
		
		skill_num_type = new ACT_SKILL_NUM_TYPE[7];
		skill_type = new ACT_SKILL_TYPE[7];
		skill_use_sp = new int[7];
		
		param = new ActParamData();
		slot_data = new ActParamSlotData();
		
		model_lv = 0;
		buki_l_lv = 0;
		buki_r_lv = 0;
	}
}


/// <summary>
///	タカラ出現情報
/// </summary>
public class ActLoadTakaraData
{
	public int				is_appear;	///< 表示なら１
	public ACT_TREASURE_TYPE	type;		///< タカラタイプ
	public int				floor;		///< 出現階層
	public int				idx;		///< Index
	public int				uid;		///< ユーザー
	public float			x;			///< X位置
	public float			y;			///< Y位置
	public float			z;			///< Z位置
	public float			ang;		///< Angle方向
	
	/// <summary>
    /// パラメーターを指定してインスタンスを初期化する。
    /// </summary>
    public ActLoadTakaraData()
	{
	}

	/// <summary>
	/// Returns the entry to its empty state: is_appear 0, type NONE, and every index, id and
	/// coordinate zero.
	/// </summary>
	public void Init()
	{
		is_appear = 0;
		type = ACT_TREASURE_TYPE.NONE;
		floor = 0;
		idx = 0;
		uid = 0;
		x = 0.0f;
		y = 0.0f;
		z = 0.0f;
		ang = 0.0f;
	}
}
