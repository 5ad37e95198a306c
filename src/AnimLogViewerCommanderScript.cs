/*
 * Describes a commander for the viewer and turns its fields into the report and animation
 * structures.
 */
using UnityEngine;

[AddComponentMenu("")] public class AnimLogViewerCommanderScript : MonoBehaviour
{
  public int m_ID = 0;
  public Report.BTL_SIDE_KIND m_Side = Report.BTL_SIDE_KIND.ATTACK;
  public string m_CommanderName = "名無しさん@指揮官";

  /// <summary>
  /// Levels are fixed at 0 before and after; only the ID and name come from the inspector.
  /// </summary>
  public SIM_ReportBattleDetail.SIM_BattleCommander Sim()
  {
    SIM_ReportBattleDetail.SIM_BattleCommander com = new SIM_ReportBattleDetail.SIM_BattleCommander();
    com.id = m_ID;
    com.lev_before = 0;
    com.lev_after = 0;
    com.name = m_CommanderName;
    return com;
  }

  public AnimLog.Character Character()
  {
    AnimLog.Character character = new AnimLog.Character();
    character.m_ID = m_ID;
    character.m_Side = m_Side;
    character.m_Pos = 999;  // 必ず最大値（レアの可能性があるため）
    character.m_Name = m_CommanderName;
    return character;
  }
}
