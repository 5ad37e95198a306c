/// <summary>
/// Holds user and price cp and dp values, added skill exp and monster arrays.
/// </summary>
public class SIM_SkillUpList
{
	public int user_cp;
	public int user_dp;
	public int price_cp;
	public int price_dp;
	public int add_skill_exp;
	public SIM_Monster base_monster;
	public SIM_Monster[] add_request_monsters;
	public SIM_Monster[] add_enable_monsters;
}
