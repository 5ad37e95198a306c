/// <summary>
/// Has the fields of SIM_SkillUpList plus paging counts, with present arrays, still typed
/// SIM_Monster, in place of the monster arrays.
/// </summary>
public class SIM_SkillUpPresentList
{
	public int user_cp;
	public int user_dp;
	public int price_cp;
	public int price_dp;
	public int add_skill_exp;
	public int page;
	public int page_max;
	public int num;
	public int total;
	public SIM_Monster base_monster;
	public SIM_Monster[] add_request_presents;
	public SIM_Monster[] add_enable_presents;
}
