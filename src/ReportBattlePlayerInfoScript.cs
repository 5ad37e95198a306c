/*
 * Fills one player panel of a battle report from a player record: button states, the three name
 * fields and the nation flag.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ReportBattlePlayerInfoScript : MonoBehaviour {
	public SpriteText	SideText;
	public UIButton		PlayerButton;
	public UIButton		AllianceButton;
	public UIButton		LocationButton;
	public SystemText_SharedScript	m_PlayerName;
	public SystemText_SharedScript	m_AllianceName;
	public SystemText_SharedScript	m_LocationName;
	public NationalFlag		m_Nation;

	
	public void Setup(SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player)
	{
		// Zero or negative ids turn the button's control off and any positive id turns it on, so a
		// reused panel is reset either way.
		if(player.user_id <= 0)
		{
			PlayerButton.controlIsEnabled = false;
		}
		else
		{
			PlayerButton.controlIsEnabled = true;
		}

		if(player.alliance_id <= 0)
		{
			AllianceButton.controlIsEnabled = false;
		}
		else
		{
			AllianceButton.controlIsEnabled = true;
		}

		// A null name leaves whatever text the field already had.
		if(player.user_name != null)
		{
			m_PlayerName.Text		= player.user_name;
		}
		if(player.alliance_name != null)
		{
			m_AllianceName.Text	= player.alliance_name;		
		}
		if(player.field_name != null)
		{
			m_LocationName.Text	= player.field_name;
		}
		m_Nation.Initialize(player.nation, false);		
	}
}
