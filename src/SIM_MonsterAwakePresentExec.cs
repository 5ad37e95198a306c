/// <summary>
/// Holds paired before and after values of awake level, awake exp, skill id, skill level max and
/// status points, plus paging counts and monster arrays.
/// </summary>
public class SIM_MonsterAwakePresentExec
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
    
    public int page;
    public int page_max;
    public int num;
    public int total;
    public SIM_Monster base_monster;
    public SIM_Monster[] add_enable_presents;
    public SIM_Monster[] monsters;
    public string message;
    public string bonus_msg;
}
