/// <summary>
/// Holds an awake result: a result code, before and after pairs for awake level, awake exp, skill
/// id, skill level max and status points, monster data and message strings.
/// </summary>
public class SIM_MonsterAwakeExec
{
	public int result;
	public int awake_lv_before;
	public int awake_lv_after;
	public int awake_exp_before;
	public int awake_exp_after;
	public int skill_id_before;
	public int skill_id_after;
	public int skill_lv_max_before;
	public int skill_lv_max_after;
	public int status_point_before;
	public int status_point_after;
	public SIM_Monster base_monster;
	public SIM_Monster[] add_enable_monsters;
	public SIM_Monster[] monsters;
	public string message;
	public string bonus_msg;
}
