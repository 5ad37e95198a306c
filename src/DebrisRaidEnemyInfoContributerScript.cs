/*
 * Fills one ranking row from monster.contributions[index], so index must lie within that array.
 * The point text reuses a two-placeholder template, with monster.contribute_title in the first
 * placeholder and the contributor's num in the second.
 */
using UnityEngine;

[AddComponentMenu("")]
public class DebrisRaidEnemyInfoContributerScript : MonoBehaviour
{
	public SpriteText m_Rank = null;
	public SystemText_Active2Script m_User = null;
	public SystemText_Active2Script m_Point = null;

	public void Initialize( SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster monster, int index )
	{
		SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster.SIM_Contributer contributer = monster.contributions[ index ];

		//ranking
		m_Rank.Text = contributer.rank.ToString();

		//User name
		m_User.Text = contributer.user;

		//Point
		string symbol = MLTable.GetString( (ushort)eMLTable.Id_Word_2074 );	//Currently[VALUE_01] / [VALUE_02]
		m_Point.Text = symbol.Replace( "[VALUE_01]", monster.contribute_title ).Replace( "[VALUE_02]", contributer.num.ToString() );
	}
}
