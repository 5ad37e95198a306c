/*
 * Holds one battle participant whose ID, side and position are set from text. GetName picks a
 * display name: a set m_Name first, then the shared command name for the side when the position is
 * 999, otherwise a monster name from the ID and the looked-up monster.
 */
namespace AnimLog
{
	using System;
	
	public class Character
	{
		public static string	m_CmdAttack;
		public static string	m_CmdDefense;
		
		public string m_Name;
		public int m_ID;
		public Report.BTL_SIDE_KIND m_Side;
		public int m_Pos;

		public Character()
		{

		}

		public string ID
		{
			set{
				m_ID = int.Parse(value);
			}
		}
		public string Side
		{
			set{
				int	s = int.Parse(value);
				// Clamps the parsed side to 0..1, so "5" becomes 1 and "-2" becomes 0.
				s = Math.Max(s, 0);
				s = Math.Min(s, 1);
				m_Side = (Report.BTL_SIDE_KIND)s;
			}
		}
		public string Position
		{
			set{
				m_Pos = int.Parse(value);
				if(m_Pos == 0){
					m_Pos = 1; // Reduce to 1. Position 0 is not available.
				}
			}
		}

		public string	GetName()
		{
			if ( m_Name != null && m_Name.Length > 0 ){
				return m_Name;
			}

			if ( m_Pos == 999 ){
				if ( m_Side == Report.BTL_SIDE_KIND.ATTACK ){
					return m_CmdAttack;
				}else{
					return m_CmdDefense;
				}
			}


			// Level and edition stay 0 when no monster exists at this side and position.
			int level = 0;
			int edition = 0;
			SIM_ReportBattleDetail.SIM_BattleMonster	mn = ReportContextScript.GetMonster(m_Side, m_Pos);
			if ( mn != null ){
				level = mn.lev_awake;
				edition = mn.edition_type;
			}

			return Report.GetMonsterName (m_ID, level, edition);
		}

    }
}
