/// <summary>
/// Holds one battle report detail as plain public fields: a result string, two groups of six
/// SIM_BattleMonster slots (mons_a0 to mons_a5 and mons_d0 to mons_d5), a SIM_BattleCommander each
/// for comm_a and comm_d, and battle_script. It also holds the page number, the neighbouring
/// SIM_Report entries in prev_report and next_report, and a telop string. Monsters and commanders
/// keep their before and after level values side by side.
/// </summary>
public class SIM_ReportBattleDetail
{
	public class SIM_BattleMonster
	{
		public int id;
		public int hc_before;
		public int hc_after;
		public int lev_before;
		public int lev_after;
		public int lev_awake;		// now_awake
		public int posmask;
		public int stamina;
        public int edition_type;
	};
	
	public class SIM_BattleCommander
	{
		public int id;
		public string name;
		public int lev_before;
		public int lev_after;
	};
	
	public string result;
	
	public SIM_BattleMonster mons_a0;
	public SIM_BattleMonster mons_a1;
	public SIM_BattleMonster mons_a2;
	public SIM_BattleMonster mons_a3;
	public SIM_BattleMonster mons_a4;
	public SIM_BattleMonster mons_a5;
	
	public SIM_BattleMonster mons_d0;
	public SIM_BattleMonster mons_d1;
	public SIM_BattleMonster mons_d2;
	public SIM_BattleMonster mons_d3;
	public SIM_BattleMonster mons_d4;
	public SIM_BattleMonster mons_d5;
	
	public SIM_BattleCommander comm_a;
	public SIM_BattleCommander comm_d;
	
	public string battle_script;
	
	public int page;
	public SIM_ReportList.SIM_Report prev_report;
	public SIM_ReportList.SIM_Report next_report;
	
	public string telop;
};
