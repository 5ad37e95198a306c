/*
 * Shows exactly one of two panels by the leader flag on the manage app script: tapping activates
 * the leader panel for a leader and the member panel for anyone else.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceLeaderMemberSelectScript : MonoBehaviour
{
    public AllianceManageAppScript m_AppScript;
    public UIPanel m_PanelLeader;
    public UIPanel m_PanelMember;

    public void Tap()
    {
        if (m_AppScript.m_is_leader)
        {
            m_PanelLeader.gameObject.SetActive(true);
            m_PanelMember.gameObject.SetActive(false);
        }
        else
        {
            m_PanelMember.gameObject.SetActive(true);
            m_PanelLeader.gameObject.SetActive(false);
        }
    }
}
