/*
 * List item for the placement list. Setup fills both the inherited data adapter and getdata from
 * one SIM_CommanderEmployment, then draws the labels, formation blocks and card art from getdata.
 * A tap on the get control hands getdata, including its flag_id, to m_Get when a handler is set.
 */
using UnityEngine;


[AddComponentMenu("")]
public class CommanderGetListItemScript : CommanderListItemScript
{
	public delegate void DelegateTapped(CommanderEmploymentDataAdapter commander);

	public CommanderGetListItemScript.DelegateTapped m_Get;
	public CommanderEmploymentDataAdapter getdata = new CommanderEmploymentDataAdapter();

	public void Setup(SIM_CommanderEmployment commander)
	{
		// The inherited adapter is filled as well, so inherited members that read it, such as
		// GetNumRarity, see the same commander.
		this.data.CommanderData = commander.commander;
		this.getdata.CommanderData = commander.commander;
		this.getdata.flag_id = commander.flag_id;
		base.SetupJob(this.getdata.Job);
		base.SetupName(this.getdata.Name);
		base.SetupRarity(this.getdata.Rarity);
		base.SetupCommand(this.getdata.Command);
		base.SetBlock(this.BlockBU,this.getdata.FormationBU);
		base.SetBlock(this.BlockBC,this.getdata.FormationBC);
		base.SetBlock(this.BlockBD,this.getdata.FormationBD);
		base.SetBlock(this.BlockFU,this.getdata.FormationFU);
		base.SetBlock(this.BlockFC,this.getdata.FormationFC);
		base.SetBlock(this.BlockFD,this.getdata.FormationFD);
		CommanderDataBase.Commander commander1 = AppGlobal.GetCommander(commander.commander.c_id);
		base.SetupCardIllust(commander1.t_id);
	}

	private void TapGet()
	{
		if (this.m_Get != null)
		{
			this.m_Get(this.getdata);
		}
	}
}
