/*
 * Holds enemy AI records that write themselves to a TextWriter and read back from a TextReader as
 * a fixed-order sequence of values. There are also plain holders for boss attack tables and for
 * the two sides of a damage calculation. ActAiEnbData writes its scalar fields in sequence and
 * hands base_param and each chance entry to their own TextWrite. It stores every array as a
 * one-byte count followed by its elements. TextRead consumes that sequence in the same order, so
 * adding or moving a field means changing both methods together.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

#region  ActAiEnbChanceData
//---------------------ActAiEnbChance------------------------!
// 敵ボス用AI
//-------------------------------------------------------------!
[System.SerializableAttribute]
public class ActAiEnbChanceData : ActBinaryData
{
	/// <summary>
	/// Written with a cast to sbyte, so the enum values kept here must lie in -128..127 to come
	/// back unchanged.
	/// </summary>
	public	ACT_CHANCE_BOSS_ID					chance_id;

	public	short								val;

	public	ACT_MOTION_ENB_STATE				yarare_mot_state;

	/// <summary>
	/// A byte, so the count stored here is limited to 0..255.
	/// </summary>
	public	byte								loop_count;

	//-----------------------コンストラクタ-------------------------!
	// 初期化
	//-------------------------------------------------------------!
	public  ActAiEnbChanceData()
	{
	}

	//-----------------------コンストラクタ-------------------------!
	// 初期化( mot_state✕ )
	//-------------------------------------------------------------!
	public	ActAiEnbChanceData(
		ACT_CHANCE_BOSS_ID					_chance_id,
		short								_val,
		ACT_MOTION_ENB_STATE				_yarare_mot_state,
		byte								_loop_count
		)
	{
		chance_id			= _chance_id;
		val					= _val;
		yarare_mot_state	= _yarare_mot_state;
		loop_count			= _loop_count;
	}


	//----------------------TextWrite()-----------------------------!
	// バイナリファイル出力 ファイル名指定
	//  TextWriter	_file			:出力ファイル　
	//--------------------------------------------------------------!
	public override void TextWrite( TextWriter tw )
	{
		// Fields go out as chance_id, val, yarare_mot_state and then loop_count, each with its own
		// write width.
		tw.WriteSByte((sbyte)chance_id);
		tw.WriteInt16(val);
		tw.WriteInt32((int)yarare_mot_state);
		tw.WriteByte(loop_count);
		
	}
	
	//-----------------------TextRead()-----------------------------!
	// バイナリファイル出力 ファイル名指定
	//  BinaryReader _file	:ファイル情報　
	//--------------------------------------------------------------!
	public override void TextRead( TextReader tr )
	{
		
		// Reads the four fields in the same order TextWrite emits them and casts each raw value
		// back to its field type.
		chance_id					= (ACT_CHANCE_BOSS_ID)	tr.ReadSByte();
		val							= (short)				tr.ReadInt16();
		yarare_mot_state			= (ACT_MOTION_ENB_STATE)tr.ReadInt16();
		loop_count					= (byte)				tr.ReadByte();
	}
}
#endregion

#region ActAiEnbData
//---------------------ActAiEnb------------------------!
// 敵行動AI
//-------------------------------------------------------------!
[System.SerializableAttribute]
public class ActAiEnbData : ActBinaryData
{
	public	short									job_id;							// ジョブID
	public	byte									level;							// レベル
	/// <summary>
	/// Serialized through its own TextWrite and TextRead, nested in the stream right after level
	/// and before the first array.
	/// </summary>
	public	ActParamData							base_param;						// 基本ステータス
	public	short[]									attribute_week;					// 属性弱点
	public	short[]									st_durability;					// 状態異常耐性
	public	short[]									st_recover;						// 状態異常回復力	
	public	short[]									st_time;						// 状態異常基本時間
	/// <summary>
	/// Each element serializes its own fields inline, so this array is not a flat list of shorts
	/// like the others.
	/// </summary>
	public	ActAiEnbChanceData[]					chance;							// チャンス
	public	byte									kyori_ai_type;					// 距離AI種類
	public	short									kyori_ai_id;					// 距離AIID番号
	public	ACT_ENB_AI_EX[]							ex_id;							// 追加AI
	public	short[]									hp_act;							// HP行動（割合）
	public	short[]									hp_shoukan_idx;					// 呼びかけ（割合）
	public	short[]									hp_damage_kaihi;				// 被ダメージ減少（割合）
	public	ACT_ENB_ATK[]							atk_id;							// 攻撃

	//-----------------------コンストラクタ-------------------------!
	// 初期化
	//-------------------------------------------------------------!
	public  ActAiEnbData()
	{
	}

	//-----------------------コンストラクタ-------------------------!
	// 初期化
	//-------------------------------------------------------------!
	public	ActAiEnbData(
		short									_job_id,							// ジョブID
		byte									_level,								// レベル
		ActParamData							_base_param,						// 基本ステータス
		short[]									_attribute_week,					// 属性弱点
		short[]									_st_durability,					// 状態異常耐性
		short[]									_st_recover,						// 状態異常回復力	
		short[]									_st_time,							// 状態異常基本時間
		ActAiEnbChanceData[]					_chance,							// チャンス
		byte									_kyori_ai_type,						// 距離AI種類
		short									_kyori_ai_id,						// 距離AIID番号
		ACT_ENB_AI_EX[]							_ex_id,								// 追加AI
		short[]									_hp_act,							// HP行動（割合）
		short[]									_hp_shoukan_idx,					// 呼びかけ（割合）
		short[]									_hp_damage_kaihi,					// 被ダメージ減少（割合）
		ACT_ENB_ATK[]							_atk_id								// 攻撃
		)
	{
		// Array arguments are stored as references, so the caller's arrays are shared with this
		// record and later edits to them show here.
		job_id					=		_job_id;
		level					=		_level;
		base_param				=		_base_param;
		attribute_week			=		_attribute_week;
		st_durability			=		_st_durability;
		st_recover				=		_st_recover;
		st_time					=		_st_time;
		chance					=		_chance;
		kyori_ai_type			=		_kyori_ai_type;
		kyori_ai_id				=		_kyori_ai_id;
		ex_id					=		_ex_id;
		hp_act					=		_hp_act;
		hp_shoukan_idx			=		_hp_shoukan_idx;
		hp_damage_kaihi			=		_hp_damage_kaihi;
		atk_id					=		_atk_id;
		
	}


	//----------------------TextWrite()-----------------------------!
	// バイナリファイル出力 ファイル名指定
	//  TextWriter	_file			:出力ファイル　
	//--------------------------------------------------------------!
	public override void TextWrite( TextWriter tw )
	{
		// The sequence is job_id, level and base_param, then each array as a count plus its
		// elements, with kyori_ai_type and kyori_ai_id placed between chance and ex_id.
		tw.WriteInt16(job_id);
		tw.WriteByte(level);
		
		// The parameterless constructor leaves base_param and every array null, so such a record
		// needs TextRead or manual filling before it can be written.
		base_param.TextWrite(tw);

		// The length is cast to byte, so each array must hold at most 255 entries. A 256-entry
		// array would record a count of 0 yet still emit 256 values, and TextRead would take those
		// values as the following fields. An empty array writes a count of 0 and no elements.
		tw.WriteByte((byte)attribute_week.Length);
		for(int cnt = 0;cnt < attribute_week.Length; cnt++)
		{
			tw.WriteInt16(attribute_week[cnt]);
		}

		
		
		tw.WriteByte((byte)st_durability.Length);
		for(int cnt = 0;cnt < st_durability.Length; cnt++)
		{
			tw.WriteInt16(st_durability[cnt]);
		}

		tw.WriteByte((byte)st_recover.Length);
		for(int cnt = 0;cnt < st_recover.Length; cnt++)
		{
			tw.WriteInt16(st_recover[cnt]);
		}

		
		tw.WriteByte((byte)st_time.Length);
		for(var cnt = 0;cnt < st_time.Length; cnt++)
		{
			tw.WriteInt16(st_time[cnt]);
		}
		
		
		

		// Each entry writes its own variable-width block in place; a null element stops the write
		// with an exception.
		tw.WriteByte((byte)chance.Length);
		for(int cnt = 0;cnt < chance.Length;cnt++)
		{
			chance[cnt].TextWrite( tw );
		}
		
		tw.WriteByte(kyori_ai_type);
		tw.WriteInt16(kyori_ai_id);


		// Enum values go out through a short cast, so they must fit the short range.
		tw.WriteByte((byte)ex_id.Length);
		for(int cnt = 0;cnt < ex_id.Length;cnt++)
		{
			tw.WriteInt16((short)ex_id[cnt]);
		}
		
	
		tw.WriteByte((byte)hp_act.Length);
		for(int cnt = 0;cnt < hp_act.Length;cnt++)
		{
			tw.WriteInt16(hp_act[cnt]);
		}

		tw.WriteByte((byte)hp_shoukan_idx.Length);
		for(int cnt = 0;cnt < hp_shoukan_idx.Length;cnt++)
		{
			tw.WriteInt16(hp_shoukan_idx[cnt]);
		}

		tw.WriteByte((byte)hp_damage_kaihi.Length);
		for(int cnt = 0;cnt < hp_damage_kaihi.Length;cnt++)
		{
			tw.WriteInt16(hp_damage_kaihi[cnt]);
		}

		tw.WriteByte((byte)atk_id.Length);
		for(int cnt = 0;cnt < atk_id.Length;cnt++)
		{
			tw.WriteInt16((short)atk_id[cnt]);
		}
		
		

		
	}
	
	//-----------------------TextRead()-----------------------------!
	// バイナリファイル入力
	//  TextReader tr	:ファイル情報　
	//--------------------------------------------------------------!
	
	
	public override  void TextRead( TextReader tr )
	{
		// Reused as the element count for every array read below.
		int		cnt = 0;
		
		
		
		job_id				=	(short)	tr.ReadInt16();
		level				=	(byte)	tr.ReadByte();
		
		// A fresh object replaces any existing one before its TextRead fills it from the stream.
		base_param			=	new ActParamData();

		base_param.TextRead(tr);

		
		
		// The count comes from one byte, giving 0..255. A count of 0 yields an empty array rather
		// than null, so after TextRead every array field is non-null.
		cnt = (byte)tr.ReadByte();

		attribute_week = new short[cnt];
		for(int num = 0; num < cnt; num++)
		{
			attribute_week[num]			= (short)tr.ReadInt16();
		}

		
		
		cnt = (byte)tr.ReadByte();
		
		st_durability = new short[cnt];
		for(int num = 0; num < cnt; num++)
		{
			st_durability[num]				= (short)tr.ReadInt16();
		}

		cnt = (byte)tr.ReadByte();
		
		st_recover = new short[cnt];
		for(int num = 0; num < cnt; num++)
		{
			st_recover[num]				= (short)tr.ReadInt16();
		}

		
		cnt = (byte)tr.ReadByte();
		
		st_time = new short[cnt];
		for(int num = 0; num < cnt; num++)
		{
			st_time[num]				= (short)tr.ReadInt16();
		}

		
		
		cnt = (byte)tr.ReadByte();
		
		chance	= new ActAiEnbChanceData[cnt];
		for(int num = 0; num < cnt; num++)
		{
			// Each entry is created first and then filled by its own TextRead, which consumes its
			// block before the next count is read.
			chance[num]	=	new ActAiEnbChanceData();
			
			chance[num].TextRead( tr );
		}
		
		// Read here, between chance and ex_id, to match where TextWrite places them.
		kyori_ai_type			= (byte)tr.ReadByte();
		kyori_ai_id				= (short)tr.ReadInt16();
		
		cnt = (byte)tr.ReadByte();
		
		ex_id = new ACT_ENB_AI_EX[cnt];
		for(int num = 0; num < cnt; num++)
		{
			// The raw short is cast to the enum without checking that it names a defined member.
			ex_id[num]				= (ACT_ENB_AI_EX)tr.ReadInt16();
		}

		
		cnt = (byte)tr.ReadByte();
		
		hp_act = new short[cnt];
		for(int num = 0; num < cnt; num++)
		{
			hp_act[num]				= (short)tr.ReadInt16();
		}

		cnt = (byte)tr.ReadByte();
		
		hp_shoukan_idx = new short[cnt];
		for(int num = 0; num < cnt; num++)
		{
			hp_shoukan_idx[num]				= (short)tr.ReadInt16();
		}

		cnt = (byte)tr.ReadByte();
		
		hp_damage_kaihi = new short[cnt];
		for(int num = 0; num < cnt; num++)
		{
			hp_damage_kaihi[num]				= (short)tr.ReadInt16();
		}
		
		cnt = (byte)tr.ReadByte();
		
		atk_id = new ACT_ENB_ATK[cnt];
		for(int num = 0; num < cnt; num++)
		{
			// Same cast as ex_id: any short value is accepted as an attack entry.
			atk_id[num]				= (ACT_ENB_ATK)tr.ReadInt16();
		}
		
	}
}
#endregion


#region ip_bossでしか使用していない物

/// <summary>
/// A plain pair of values with no read or write methods, unlike the ActBinaryData classes above.
/// </summary>
[System.Serializable]
public class ActEnemyBossAtkParts
{
	public int	at_mot_state;
	public short	kakuritu;
	
	public ActEnemyBossAtkParts()
	{
	}
	
	public ActEnemyBossAtkParts( int _at_mot_state, short _kakuritu )
	{
		at_mot_state 	= _at_mot_state;
		kakuritu		= _kakuritu;
	}
}

[System.Serializable]
public class ActEnemyBossAtkData
{
	public ActEnemyBossAtkParts[] data;
		
	public ActEnemyBossAtkData()
	{
	}
	
	public ActEnemyBossAtkData( ActEnemyBossAtkParts[] _data )
	{
		// Stores the caller's array reference; the parameterless constructor leaves data null.
		data 			= _data;
		
	}
}
#endregion

#region ダメージ計算_攻撃側データ
//=============================================================!
// ダメージ計算用AT用データ
//=============================================================!
public class ActDamageCalcAtData
{
	//-----行動に付随するデータ-----!
	public ActParamData				param;				// ステータス
	public ActParamBuffData			buff_data;			// バフデータ
	public ActParamSlotData         slot_data;          // ギフトデータ
	public ActAttackHitData			hit_data;			// フレームで指定されたAttackHit内容参照

	/// <summary>
	/// Set separately from hit_data; the constructor leaves it at 0.
	/// </summary>
	public int						hit_id;				// フレームで指定されたアタック結果ID参照

	//-----攻撃者自身に付随するデータ-----!
	public ACT_EN_FAMILY			family;				// 種族

	public float					bust_rate;			// ブースト攻撃強化倍率

	public ACT_FB_TYPE				fb_type;			// ヒートバイタル効果量

	public ACT_CHARA_TYPE			hit_chara_type;		// 味方から見た場合の場合の攻撃者の種別

	public bool						dot_flag;			// DOT持続ダメージ状態　ON：持続ダメージ中 OFF：最終ダメージ

	//-----スキル上書きデータ-----!
	public ACT_SKILL_CHANGE_TGT		skill_change_tgt;	// 変更対象
	public ACT_SKILL_NUM_TYPE		skill_num_type;		// 計算式種類                                                                      
	public int						skill_effect;		// 参照効果量 

	//-----スキル等で指定するその他パラメータ-----!
	public int						hp_rcv;				// スキル等から与えられるプラス値(攻撃結果右辺に足し込み前に加算)
	public int						hp_auto;			// UI表示用プラス値(スキル発動時に得るHP等HP増減値は右辺に足し込んだ後に足し込み)


	//-----初期化-----!
	public	ActDamageCalcAtData()
	{
		// The nested objects are allocated up front so callers can set their fields directly.
		// Scalar fields keep their defaults: 0, false, and each enum's zero value.
		param = new ActParamData();
		buff_data = new ActParamBuffData();
		slot_data = new ActParamSlotData();
		hit_data = new ActAttackHitData();
	}
}
#endregion
#region ダメージ計算_防御側データ
//=============================================================!
// ダメージ計算用TG用データ
//=============================================================!
public class ActDamageCalcDfData
{
	//-----行動に付随するデータ-----!
	public ActParamData				param;				// ステータス
	public ActParamBuffData			buff_data;			// バフデータ
	public ActParamSlotData			slot_data;			// ギフトデータ

	//-----初期化-----!
	public	ActDamageCalcDfData()
	{
		// Same preallocation as the attacking side, but this class has no hit_data or
		// attacker-only fields.
		param = new ActParamData();
		buff_data = new ActParamBuffData();
		slot_data = new ActParamSlotData();		
	}
}
#endregion
