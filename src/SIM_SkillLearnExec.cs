/*
 * Holds a result code, skill id, user cp and dp, again values, a finish flag, monster data and a
 * bonus message.
 */
using UnityEngine;

public class SIM_SkillLearnExec 
{
	public int result;
	public int skill_id;
	public int user_cp;
	public int user_dp;
	public int again_cp;
	public int can_again;
	public int is_finish;
	public SIM_Monster base_monster;
	public SIM_Monster[] add_enable_monsters;
	public SIM_Monster[] monsters;
	public string bonus_msg;
}
