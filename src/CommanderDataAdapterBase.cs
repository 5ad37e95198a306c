
/// <summary>
/// Wraps one SIM_Commander for list items, exposing display values looked up from master data by
/// c_id and a six-slot formation map. The map is rebuilt whenever CommanderData is assigned, and
/// the Formation getters read it, so CommanderData must be set before any of them is used.
/// </summary>
public class CommanderDataAdapterBase
{
	protected SIM_Commander m_Data;
	protected bool[] formation;

	public CommanderDataAdapterBase()
	{
	}

	public SIM_Commander CommanderData
	{
		get { return m_Data; }
		set
		{
			m_Data = value;
			// Each assignment rebuilds formation, so the previous slot map is discarded.
			InitLayout(m_Data.layouts);
		}
	}

	/// <summary>
	/// Maps layout indexes to slots 0–5 (FU, FC, FD, BU, BC, BD); for example, layouts {0, 4, 7}
	/// sets FU and BC to true, 7 is skipped, and a repeated index simply stays true.
	/// </summary>
	private void InitLayout(int[] layouts)
	{
		formation = new bool[6];
		for (int i = 0; i < layouts.Length; ++i)
		{
			//指揮官データ仕様上配列が０から連続で入ってくることが保証されていないので暫定処置
			if (layouts[i] < 0 || layouts[i] >= 6){
				continue;
			}
			formation[layouts[i]] = true;
		}
	}

	public string Job
	{
		get
		{
			CommanderDataBase.Commander commander = AppGlobal.GetCommander(CommanderData.c_id);
			return commander.post_name;
		}
	}

	public string Name
	{
		get
		{
			return CommanderData.name;
		}
	}

	public int id
	{
		get
		{
			return CommanderData.c_id;
		}
	}

	public string Rarity
	{
		get
		{
			return Report.GetCommanderRarity(CommanderData.c_id);
		}
	}

	public int iRarity
	{
		get
		{
			return Report.GetCommanderRarityLevel(CommanderData.c_id);
		}
	}

	public string Command
	{
		get
		{
			// Only the first command is shown; an empty command list or an unknown command id
			// gives an empty string.
			if (CommanderData.commands.Length <= 0)
				return string.Empty;
			int id = CommanderData.commands[0].id;
			CommanderCommandDataBase.Command com = AppGlobal.GetCommanderCommand(id);
			if (com == null)
				return string.Empty;
			return com.name;
		}
	}

	public bool FormationFU
	{
		get { return this.formation[0]; }
	}

	public bool FormationFC
	{
		get { return this.formation[1]; }
	}

	public bool FormationFD
	{
		get { return this.formation[2]; }
	}

	public bool FormationBU
	{
		get { return this.formation[3]; }
	}

	public bool FormationBC
	{
		get { return this.formation[4]; }
	}

	public bool FormationBD
	{
		get { return this.formation[5]; }
	}
}
