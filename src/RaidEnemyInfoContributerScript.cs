/*
 * Shows one row of the raid contribution ranking: the rank, the user name, and a localized line
 * that combines the monster's contribute_title with this contributor's num. index must be within
 * monster.contributions, and the window only passes 0 to Length minus 1.
 */
using System;

using UnityEngine;

//
// RaidEnemyInfoContributerScript
// レイド参加 敵情報 貢献度コンポーネント
//
[AddComponentMenu("")]
public class RaidEnemyInfoContributerScript : MonoBehaviour
{
    public SpriteText			m_Rank;
	public SystemText_Active2Script			m_User;
    public SystemText_Active2Script			m_Point;
	
    public void Initialize(SIM_ArenaRaidList.SIM_RaidMonster monster, int index)
    {
		SIM_ArenaRaidList.SIM_RaidMonster.SIM_Contributer contribute = monster.contributions[index];

		m_Rank.Text = contribute.rank.ToString();
		m_User.Text = contribute.user;
		string message = MLTable.GetString((ushort)(2074));// ＠01： @02
		m_Point.Text = message.Replace("[VALUE_01]", monster.contribute_title).Replace("[VALUE_02]", contribute.num.ToString());
	}
}
