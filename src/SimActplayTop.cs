/////////////////////////////////////////////////////////////////////////////////////////////////////////////
// アクションTOP
using System.Collections.Generic;
using System;
using UnityEngine;


public class SimActplayTop
{
	/// <summary>
	/// The form carries no fields, and the reply is tagged SimActplayTop.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string url = ServerComWork.stBaseURL + "ActplayTop.do";
		
		WWWForm wwwForm = new WWWForm();

		ServerWebRequest ret = new ServerWebRequest(url, wwwForm, ServerComWork.hsHeader,
													dlgt, ServerConst.RESPONSE_TYPE.SimActplayTop, isTerminator);
		
		return ret;
	}
}


// ジョブマスタパラメータ
public class SIM_JobParam // 共有
{
	public	int				_hp;		// HP
	public	int				_sp;		// SP
	public	int				_hit;		// 命中補正
	public	int				_crt;		// クリティカル補正
	public	int				_str;		// STR:物理攻撃力
	public	int				_sta;		// STA:物理防御力
	public	int				_int;		// INT:魔法攻撃力
	public	int				_spi;		// SPI:魔法防御
	public	int				_agi;		// AGI:回避力
	public	int				_luk;		// LUK:運
	public	int				_attack;	// 与ダメージ　USER_PARAM_MASTER参照
	public	int				_m_attack;	// 与魔法被ダメージ
	public	int				_defense;	// 被ダメージ
	public	int				_m_defense;	// 被魔法ダメージ
	public	int				_hit2;		// 命中力
	public	int				_dodge;		// 回避力
	public	int				_critical;	// 急所率
	public	int				_luck;		// 幸運
}

// ジョブマスタスキル
public class SIM_JobSkill
{
	public	int				skill_1;		// スキル１(アクションスキル)
	public	int				skill_2;		// スキル２(アクションスキル)
	public	int				skill_3;		// スキル３(アクションスキル)
	public	int				skill_4;		// スキル４(アクションスキル)
	public	int				skill_passive;	// サブスキル(アクションスキル)
}

// 装備
public class SIM_ActEquip
{
	/// <summary>
	/// Set from the reply key "&lt;slot&gt;_id", e.g. orb_2_id for orb[1].
	/// </summary>
	public	int				item_id;		// アイテムＩＤ
	/// <summary>
	/// Read from "&lt;slot&gt;_level"; level_max is the fixed cap beside it.
	/// </summary>
	public	int				level;			// 強化値
	public	int				level_max;		// 上限値
	/// <summary>
	/// Read from "&lt;slot&gt;_name".
	/// </summary>
	public	string			name;			// 名称
}

// アクションTOPデータ
public class SIM_ActplayTop
{
	/// <summary>
	/// Filled by ServerUtility.Parse_SIM_UserData from the whole reply.
	/// </summary>
	public	SIM_UserData	user_data;		// ユーザーデータ
	public	SIM_ActEquip	weapon;			// 武器
	public	SIM_ActEquip	protector;		// 防具
	/// <summary>
	/// Parse always allocates four entries, indexed 0 to 3 for the reply keys orb_1 to orb_4.
	/// </summary>
	public	SIM_ActEquip[]	orb;			// オーブ
	public	int				baseSkill_id;	// スキル（基本）
	/// <summary>
	/// setSkillN_id, skill_countN and skill_typeN with the same N describe one slot and are filled
	/// from the keys skill_N_id, skill_N_count and skill_N_type.
	/// </summary>
	public	int				setSkill1_id;	// セットスキル1
	public	int				setSkill2_id;	// セットスキル2
	public	int				setSkill3_id;	// セットスキル3
	public	int				setSkill4_id;	// セットスキル4
	public	int				setSkill5_id;	// セットスキル5
	public	int				setSkill6_id;	// セットスキル6
	public	int				skill_count1;	// スキル回数1
	public	int				skill_count2;	// スキル回数2
	public	int				skill_count3;	// スキル回数3
	public	int				skill_count4;	// スキル回数4
	public	int				skill_count5;	// スキル回数5
	public	int				skill_count6;	// スキル回数6
	public	int				skill_type1;	// スキル種別1
	public	int				skill_type2;	// スキル種別2
	public	int				skill_type3;	// スキル種別3
	public	int				skill_type4;	// スキル種別4
	public	int				skill_type5;	// スキル種別5
	public	int				skill_type6;	// スキル種別6
	public	SIM_Item[]		items;			// 保持アイテム情報リスト
	public class WeaponMonsters{						// 武器に合成されているモンスター
		public	int		id;							// モンスターID
		public	int		level;						// モンスターレベル
	};
	public	WeaponMonsters[]	weapon_monsters;	// 武器に合成されているモンスターリスト
	public	SIM_ResourceData	resource;	// リソースデータ
}

// アクションTOPデータレスポンス
public class SimActplayTopResponse : CIResponse
{
	/// <summary>
	/// Replaced on every Parse call, and null until the first one.
	/// </summary>
	public SIM_ActplayTop data;
	public SimActplayTopResponse()
	{
		// res_code starts at -1 here, while the other responses in this set start at 0.
		this.res_code = -1;
		this.error = string.Empty;
	}
	
	// レスポンスのパースを行う
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ActplayTop();
		// Unlike the equip menu reply, the user data helper gets the whole reply dictionary first
		// and null second, rather than a nested "user_data" dictionary.
		ServerUtility.Parse_SIM_UserData(dict, null, out data.user_data);
		// All four orbs and both gear pieces are allocated before any field is written; the
		// descending order of the loop has no effect on the result.
		data.orb = new SIM_ActEquip[ 4 ];
		for(int i = 3; i >= 0; i--) {
			data.orb[ i ] = new SIM_ActEquip();
		}
		data.weapon = new SIM_ActEquip();
		data.protector = new SIM_ActEquip();
		// Ids, levels and names for the weapon, the protector and orbs 1 to 4 are all required
		// keys, and orb key n goes to index n-1.
		data.weapon.item_id = System.Convert.ToInt32(dict["weapon_id"]);
		data.protector.item_id = System.Convert.ToInt32(dict["protector_id"]);
		data.orb[ 0 ].item_id = System.Convert.ToInt32(dict["orb_1_id"]);
		data.orb[ 1 ].item_id = System.Convert.ToInt32(dict["orb_2_id"]);
		data.orb[ 2 ].item_id = System.Convert.ToInt32(dict["orb_3_id"]);
		data.orb[ 3 ].item_id = System.Convert.ToInt32(dict["orb_4_id"]);
		data.weapon.level = System.Convert.ToInt32(dict["weapon_level"]);
		data.protector.level = System.Convert.ToInt32(dict["protector_level"]);
		data.orb[ 0 ].level = System.Convert.ToInt32(dict["orb_1_level"]);
		data.orb[ 1 ].level = System.Convert.ToInt32(dict["orb_2_level"]);
		data.orb[ 2 ].level = System.Convert.ToInt32(dict["orb_3_level"]);
		data.orb[ 3 ].level = System.Convert.ToInt32(dict["orb_4_level"]);
		// level_max is fixed at 10 for every piece rather than taken from the reply.
		data.weapon.level_max = 10;
		data.protector.level_max = 10;
		data.orb[ 0 ].level_max = 10;
		data.orb[ 1 ].level_max = 10;
		data.orb[ 2 ].level_max = 10;
		data.orb[ 3 ].level_max = 10;
		data.weapon.name = System.Convert.ToString(dict["weapon_name"]);
		data.protector.name = System.Convert.ToString(dict["protector_name"]);
		data.orb[ 0 ].name = System.Convert.ToString(dict["orb_1_name"]);
		data.orb[ 1 ].name = System.Convert.ToString(dict["orb_2_name"]);
		data.orb[ 2 ].name = System.Convert.ToString(dict["orb_3_name"]);
		data.orb[ 3 ].name = System.Convert.ToString(dict["orb_4_name"]);
		// The base skill id comes from "skill_base_id"; set skills 1 to 6 map to skill_1_id
		// through skill_6_id.
		data.baseSkill_id = System.Convert.ToInt32(dict["skill_base_id"]);
		data.setSkill1_id = System.Convert.ToInt32(dict["skill_1_id"]);
		data.setSkill2_id = System.Convert.ToInt32(dict["skill_2_id"]);
		data.setSkill3_id = System.Convert.ToInt32(dict["skill_3_id"]);
		data.setSkill4_id = System.Convert.ToInt32(dict["skill_4_id"]);
		data.setSkill5_id = System.Convert.ToInt32(dict["skill_5_id"]);
		data.setSkill6_id = System.Convert.ToInt32(dict["skill_6_id"]);

		// Use counts for the six slots, with the same numbering.
		data.skill_count1 = System.Convert.ToInt32(dict["skill_1_count"]);
		data.skill_count2 = System.Convert.ToInt32(dict["skill_2_count"]);
		data.skill_count3 = System.Convert.ToInt32(dict["skill_3_count"]);
		data.skill_count4 = System.Convert.ToInt32(dict["skill_4_count"]);
		data.skill_count5 = System.Convert.ToInt32(dict["skill_5_count"]);
		data.skill_count6 = System.Convert.ToInt32(dict["skill_6_count"]);

		// Types for the six slots; together with the ids and counts this reads 18 numbered keys.
		data.skill_type1 = System.Convert.ToInt32(dict["skill_1_type"]);
		data.skill_type2 = System.Convert.ToInt32(dict["skill_2_type"]);
		data.skill_type3 = System.Convert.ToInt32(dict["skill_3_type"]);
		data.skill_type4 = System.Convert.ToInt32(dict["skill_4_type"]);
		data.skill_type5 = System.Convert.ToInt32(dict["skill_5_type"]);
		data.skill_type6 = System.Convert.ToInt32(dict["skill_6_type"]);
	}
};
