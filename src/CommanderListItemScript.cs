/*
 * Employ-list item that shows one commander offer. Setup copies the server entry into the data
 * adapter, fills the shared labels from EmployItemScript, draws each formation slot as a paused
 * sprite frame, and enables the employ button only when the offer is allowed. Taps on the employ
 * button or the illustration are forwarded to m_Employ or m_Illust when set. GetPrice and
 * GetNumRarity expose the adapter's price and rarity level to code that works through
 * EmployItemScript.
 */
using System;
using UnityEngine;


public class CommanderListItemScript : EmployItemScript
{
	public delegate void DelegateTapped(CommanderEmployDataAdapter commander);

	public delegate void DelegateIllustTapped(SIM_Commander commander);

	public CommanderListItemScript.DelegateTapped m_Employ;
	public CommanderListItemScript.DelegateIllustTapped m_Illust;
	public SpriteText EmployPoint;
	public PackedSprite BlockBU;
	public PackedSprite BlockBC;
	public PackedSprite BlockBD;
	public PackedSprite BlockFU;
	public PackedSprite BlockFC;
	public PackedSprite BlockFD;
	public UIButton EmployButton;

	public CommanderEmployDataAdapter data = new CommanderEmployDataAdapter();

	protected void SetBlock(PackedSprite Sprite, bool flg)
	{
		if (Sprite == null)
			return;

		// Frame 0 of animation 0 marks a used slot and frame 1 an unused one; pausing keeps that
		// frame on screen.
		Sprite.PlayAnim(0, flg ? 0 : 1);
		Sprite.PauseAnim();
	}

	public void Setup(SIM_CommanderEmploy commander)
	{
		data.CommanderData = commander.commander;
		data.price = commander.price;
		data.nameid = commander.n_id;
		SetupJob(data.Job);
		SetupName(data.Name);
		SetupRarity(data.Rarity);
		if (EmployPoint)
			EmployPoint.Text = GetPrice().ToString();
		SetupCommand(data.Command);
		SetBlock(BlockBU, data.FormationBU);
		SetBlock(BlockBC, data.FormationBC);
		SetBlock(BlockBD, data.FormationBD);
		SetBlock(BlockFU, data.FormationFU);
		SetBlock(BlockFC, data.FormationFC);
		SetBlock(BlockFD, data.FormationFD);
		
		// If either flag equals 1, employing is disabled; any other values leave the button
		// enabled.
		if(commander.is_less_commander_point == 1 || commander.is_already_same_commander == 1){
			EmployButton.controlIsEnabled = false;
		}else{
			EmployButton.controlIsEnabled = true;
		}

		//指揮官の画像を表示する
		CommanderDataBase.Commander commander1 = AppGlobal.GetCommander(commander.commander.c_id);
		this.SetupCardIllust(commander1.t_id);
	}

	public void Destroy()
	{
		UnityEngine.Object.Destroy(gameObject);
	}

	private void TapEmploy()
	{
		if (m_Employ != null)
		{
			m_Employ(data);
		}
	}

	private void TapIllust()
	{
		if (m_Illust != null)
		{
			m_Illust(data.CommanderData);
		}
	}

	public override int GetPrice()
	{
		return data.price;
	}

	public override int GetNumRarity()
	{
		return data.iRarity;
	}
}
