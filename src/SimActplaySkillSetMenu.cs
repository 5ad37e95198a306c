/*
 * Requests the skill set menu with an empty form and turns the reply into SIM_ActplaySkillSetMenu.
 * The main Parse reads user and base-skill values first, then six fixed set-skill slots from
 * numbered keys. Next it merges the "skill_list" and "skill_list_non" arrays into one skill_list,
 * with bEquiPossible true for the first and false for the second, and last it reads the consume
 * list. Two helper Parse overloads, chosen by the type of their out argument, build single
 * SkillList and ConsumeList entries. Every key read is required: a missing one throws
 * KeyNotFoundException, and a wrong type throws on the cast or the conversion.
 */
using UnityEngine;
using System.Collections.Generic;
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
// スキルセットメニュー

public class SimActplaySkillSetMenu 
{
	/// <summary>
	/// Sends a form with no fields.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string url = ServerComWork.stBaseURL + "ActplaySkillSetMenu.do";
		
		WWWForm wwwForm = new WWWForm();

		ServerWebRequest ret = new ServerWebRequest(url, wwwForm, ServerComWork.hsHeader,
													dlgt, ServerConst.RESPONSE_TYPE.SimActplaySkillSetMenu, isTerminator);
		
		return ret;
	}
}


/// <summary>
/// Filled by the response Parse below; the nested SetSkills, SkillList and ConsumeList are the
/// element types of its three arrays.
/// </summary>
public class SIM_ActplaySkillSetMenu
{
	public	int				user_id;			// ユーザID
	public	int				world_id;			// ワールドID
	public	string			user_name;			// ユーザ名
	public	int				job;				// ジョブ
	public	int				level;				// レベル
	public	int				exp;				// 経験値
	public	int				skill_id;			// スキルID
	public	int				skill_level;		// スキルレベル
	public	int				skill_use_sp;		// スキル消費SP
	public	int				skill_num_type;		// スキル数値タイプ
	public	int				skill_effect;		// スキル効果
	public class SetSkills{							// セットされてるスキル
		public	int		skill_type;					// スキルタイプ
		public	int		skill_id;					// スキルID
		public	int		skill_level;				// スキルレベル
		public	int		skill_count;				// スキル回数
		public	int		skill_use_sp;				// スキル消費SP
		public	int		skill_num_type;				// スキル数値タイプ
		public	int		skill_effect;				// スキル効果
	};
	public SetSkills[]	set_skills;	// セットされてるスキル
	public class SkillList{							// セットされてる/してないスキル
		public	int		skill_id;					// スキルID
		public	int		skill_level;				// スキルレベル
		public	int		skill_exp;					// スキル取得経験値
		public	int		skill_from_exp;				// スキル経験値開始
		public	int		skill_to_exp;				// スキル経験値終了
		public	int		skill_num_type;				// スキル数値タイプ
		public	int		skill_effect;				// スキル効果
		public	int		skill_count;				// スキル回数
		public	int		skill_use_sp;				// スキル消費SP
		public	int		take_over;					// スキル継承可能か(1、0)
		/// <summary>
		/// Not read from the reply; Parse sets it according to the list the entry came from.
		/// </summary>
		public	bool	bEquiPossible;				// スキル装備可能か(1、0)
		public	int		case_job_level;				// 取得開始レベル
		public	int		case_skill_id;				// 前提スキル
		public	int		case_skill_level;			// 適用可能レベル
	};
	/// <summary>
	/// Holds both reply lists, with the equippable entries first.
	/// </summary>
	public SkillList[]		skill_list;	// 取得可能、取得不可能スキル　※ REQに応じて全てのスキルを送信するのは取得不可能ステータスで
	public class ConsumeList{						// 素材リスト
		public	int			consume_id;				// 素材ID
		public	string		consume_name;			// 素材名
		public	int			consume_num;			// 保持数
		public	int			consume_max;			// 最大保持数
	};
	public ConsumeList[]	consume_list;			// 素材リスト
}

public class SimActplaySkillSetMenuResponse : CIResponse
{
	public SIM_ActplaySkillSetMenu data;
	public SimActplaySkillSetMenuResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}
	/// <summary>
	/// Maps one list element to a SkillList; the reply keys "exp_from" and "exp_to" go into
	/// skill_from_exp and skill_to_exp, and bEquiPossible is left false for the caller to set.
	/// </summary>
	public void Parse(Dictionary<string, object> dict, out SIM_ActplaySkillSetMenu.SkillList skill_list)
	{
		skill_list = new SIM_ActplaySkillSetMenu.SkillList();
		skill_list.skill_id = System.Convert.ToInt32(dict["skill_id"]);
		skill_list.skill_level = System.Convert.ToInt32(dict["skill_level"]);
		skill_list.skill_exp = System.Convert.ToInt32(dict["skill_exp"]);
		skill_list.skill_from_exp = System.Convert.ToInt32(dict["exp_from"]);
		skill_list.skill_to_exp = System.Convert.ToInt32(dict["exp_to"]);
		skill_list.skill_num_type = System.Convert.ToInt32(dict["skill_num_type"]);
		skill_list.skill_effect = System.Convert.ToInt32(dict["skill_effect"]);
		skill_list.skill_count = System.Convert.ToInt32(dict["skill_count"]);
		skill_list.skill_use_sp = System.Convert.ToInt32(dict["skill_use_sp"]);
		skill_list.take_over = System.Convert.ToInt32(dict["take_over"]);
		skill_list.case_job_level = System.Convert.ToInt32(dict["case_job_level"]);
		skill_list.case_skill_id = System.Convert.ToInt32(dict["case_skill_id"]);
		skill_list.case_skill_level = System.Convert.ToInt32(dict["case_skill_level"]);
	}
	/// <summary>
	/// Maps one consume element; the max count comes from the key "consume_max_num".
	/// </summary>
	public void Parse(Dictionary<string, object> dict, out SIM_ActplaySkillSetMenu.ConsumeList consume_list)
	{
		consume_list = new SIM_ActplaySkillSetMenu.ConsumeList();
		consume_list.consume_id = System.Convert.ToInt32(dict["consume_id"]);
		consume_list.consume_name = System.Convert.ToString(dict["consume_name"]);
		consume_list.consume_num = System.Convert.ToInt32(dict["consume_num"]);
		consume_list.consume_max = System.Convert.ToInt32(dict["consume_max_num"]);
	}
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ActplaySkillSetMenu();

		data.user_id = System.Convert.ToInt32(dict["user_id"]);
		data.world_id = System.Convert.ToInt32(dict["world_id"]);
		data.user_name = System.Convert.ToString(dict["user_name"]);
		data.job = System.Convert.ToInt32(dict["job"]);
		data.level = System.Convert.ToInt32(dict["level"]);
		data.exp = System.Convert.ToInt32(dict["exp"]);
		// The top-level skill fields come from the "skill_base_*" keys, not from "skill_*".
		data.skill_id = System.Convert.ToInt32(dict["skill_base_id"]);
		data.skill_level = System.Convert.ToInt32(dict["skill_base_level"]);
		data.skill_use_sp = System.Convert.ToInt32(dict["skill_base_use_sp"]);
		data.skill_num_type = System.Convert.ToInt32(dict["skill_base_num_type"]);
		data.skill_effect = System.Convert.ToInt32(dict["skill_base_effect"]);
		
		//セットスキル６個分取る
		int set_skill_max = 6;
		// Exactly six slots are always built, reading keys skill_1_* through skill_6_*; all 42 of
		// these keys must exist, so a reply with fewer slots throws.
		data.set_skills = new SIM_ActplaySkillSetMenu.SetSkills[set_skill_max];
		for( int ii = 0; ii < set_skill_max; ii++ ){
			int _jj = ii+1;
			data.set_skills[ii] = new SIM_ActplaySkillSetMenu.SetSkills();
			data.set_skills[ii].skill_type = System.Convert.ToInt32(dict["skill_"+_jj+"_type"]);
			data.set_skills[ii].skill_id = System.Convert.ToInt32(dict["skill_"+_jj+"_id"]);
			data.set_skills[ii].skill_level = System.Convert.ToInt32(dict["skill_"+_jj+"_level"]);
			data.set_skills[ii].skill_count = System.Convert.ToInt32(dict["skill_"+_jj+"_count"]);
			data.set_skills[ii].skill_use_sp = System.Convert.ToInt32(dict["skill_"+_jj+"_use_sp"]);
			data.set_skills[ii].skill_num_type = System.Convert.ToInt32(dict["skill_"+_jj+"_num_type"]);
			data.set_skills[ii].skill_effect = System.Convert.ToInt32(dict["skill_"+_jj+"_effect"]);
		}

		//装備スキル情報パース
		List<System.Object> skill_list;
		// Both skill lists are required keys, and each is cast to List<object> before it is
		// counted.
		skill_list = (List<System.Object>)dict["skill_list"];
		int skill_list_cnt = skill_list.Count;

		List<System.Object> unable_list;
		unable_list = (List<System.Object>)dict["skill_list_non"];
		int unable_list_cnt = unable_list.Count;

		int _skillcnt = 0;
		// One array holds both lists. With 3 equippable and 2 unavailable skills it has length 5,
		// indexes 0 to 2 are set true and 3 to 4 false, and _skillcnt carries on across both
		// loops.
		data.skill_list = new SIM_ActplaySkillSetMenu.SkillList[skill_list_cnt + unable_list_cnt];

		for(int ii = 0; ii < skill_list_cnt; ii++){
			Dictionary<string, object> _skill;
			_skill = (Dictionary<string, object>)skill_list[ii];		// 2重カッコ
			// The object made here is replaced by the one the out overload creates.
			data.skill_list[_skillcnt] = new SIM_ActplaySkillSetMenu.SkillList();
			Parse(_skill, out data.skill_list[_skillcnt] );
			// Set after Parse because that overload overwrites the slot with a new object whose
			// flag is false.
			data.skill_list[_skillcnt].bEquiPossible = true;
			_skillcnt++;
		}

		for(int ii = 0; ii < unable_list_cnt; ii++){
			Dictionary<string, object> _unable;
			_unable = (Dictionary<string, object>)unable_list[ii];		// 2重カッコ
			data.skill_list[_skillcnt]  = new SIM_ActplaySkillSetMenu.SkillList();
			Parse(_unable, out data.skill_list[_skillcnt] );
			data.skill_list[_skillcnt].bEquiPossible = false;
			_skillcnt++;
		}

		//スキル保持素材データパース
		List<System.Object> consume_list;
		// "consume_list" is required, and its entries keep reply order in data.consume_list.
		consume_list = (List<System.Object>)dict["consume_list"];
		int consume_list_cnt = (int)consume_list.Count;

		data.consume_list = new SIM_ActplaySkillSetMenu.ConsumeList[ consume_list_cnt ];

		for(int ii = 0; ii < consume_list_cnt; ii++) {
			//処理した結果をリストに追加する！
			Dictionary<string, object> _consume;
			_consume = (Dictionary<string, object>)consume_list[ii];		// 2重カッコ
			data.consume_list[ ii ] = new SIM_ActplaySkillSetMenu.ConsumeList();
			Parse(_consume, out data.consume_list[ ii ] );
		}

	}
}
