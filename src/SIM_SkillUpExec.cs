/*
 * Holds a result code, skill id, before and after skill level and exp, user cp and dp, monster
 * data and a bonus message.
 */
using UnityEngine;

public class SIM_SkillUpExec
{
	public int result;
	public int skill_id;
	public int skill_lv_before;
	public int skill_lv_after;
	public int skill_exp_before;
	public int skill_exp_after;
	public int user_cp;
	public int user_dp;
	public SIM_Monster base_monster;
	public SIM_Monster[] add_enable_monsters;
	public SIM_Monster[] monsters;
	public string bonus_msg;
}
