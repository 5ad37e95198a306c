/// <summary>
/// Holds user, price and success-rate values for cp and dp, an again cost and flag, and monster
/// arrays.
/// </summary>
public class SIM_SkillLearnList
{
	public int user_cp;
	public int user_dp;
	public int price_cp;
	public int price_dp;
	public int again_cp;
	public int can_again;
	public int success_rate_cp;
	public int success_rate_dp;
	public SIM_Monster base_monster;
	public SIM_Monster[] add_request_monsters;
	public SIM_Monster[] add_enable_monsters;
}
