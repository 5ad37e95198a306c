/// <summary>
/// Has the same shape as SIM_SkillUpExec, plus page, page_max, num and total counts, and
/// add_enable_presents in place of add_enable_monsters.
/// </summary>
public class SIM_SkillUpPresentExec
{
	public int result;
	public int skill_id;
	public int skill_lv_before;
	public int skill_lv_after;
	public int skill_exp_before;
	public int skill_exp_after;
	public int user_cp;
	public int user_dp;
	public int page;
	public int page_max;
	public int num;
	public int total;
	public SIM_Monster base_monster;
	public SIM_Monster[] add_enable_presents;
	public SIM_Monster[] monsters;
	public string bonus_msg;
}
