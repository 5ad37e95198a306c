/// <summary>
/// Holds the same shape as the awake list, but with present arrays typed SIM_Monster and page,
/// page_max, num and total counts.
/// </summary>
public class SIM_MonsterAwakePresentList
{
	public SIM_Monster base_monster;
	public SIM_Monster[] add_request_presents;
	public SIM_Monster[] add_enable_presents;
	public int page;
	public int page_max;
	public int num;
	public int total;
	public string telop;
	public int add_awake_exp;
	public string confirm_message;
}
