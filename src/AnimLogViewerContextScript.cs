/*
 * Fills the viewer's header texts and builds the battle script from the configured command
 * components.
 */
using UnityEngine;

[AddComponentMenu("")] public class AnimLogViewerContextScript : MonoBehaviour
{
  protected AnimLog.SentenceContext m_Context;
  public Report.BTL_SIDE_KIND m_PlayerSide = Report.BTL_SIDE_KIND.ATTACK;
  public AnimLogViewerCmdBaseScript[] m_Commands;

  public string m_FieldName = "空き地(0,0)";
  public string m_AttackSideUserName = "ATK";
  public string m_AttackSideAllianceName = "ATK";
  public string m_DefenseSideUserName = "DFC";
  public string m_DefenseSideAllianceName = "DFC";



  public void Setup(AnimLogComponentsScript components)
  {
    components.m_TextLocation.Text = m_FieldName;
    // Each side reads as the user name followed by the alliance in brackets; the defaults give
    // ATK(ATK).
    components.m_TextAttack.Text = string.Format("{0}({1})", m_AttackSideUserName, m_AttackSideAllianceName);
    components.m_TextDefense.Text = string.Format("{0}({1})", m_DefenseSideUserName, m_DefenseSideAllianceName);
    components.m_TextActor.Text = string.Empty;

    components.m_TextTurn.Text = "START UP";

    m_Context = new AnimLog.SentenceContext();
    // Clears the script before binding the new context to it, then pushes every command in array
    // order and closes with Finish.
    components.m_Script.Clear();
    m_Context.Setup(m_PlayerSide, components.m_Script);
    for(int i=0;i<m_Commands.Length;i++)
    {
      m_Commands[i].PushScript(m_Context);
    }
    m_Context.Finish();
  }
}
