/*
 * A list row for one history entry: it labels itself with the entry's world and season, and Tap
 * passes that entry to the callback given to Init, doing nothing if there is none.
 */
using System;
using UnityEngine;

public class ProfileHistoricaListItemScript : MonoBehaviour
{
    public SpriteText m_TextButton;
    
    protected SIM_UserProfile.SIM_History m_History;
    protected Action<SIM_UserProfile.SIM_History> m_Tapped;
    
    public void Init(SIM_UserProfile.SIM_History history, Action<SIM_UserProfile.SIM_History> tapped)
    {
        m_History = history;
        m_Tapped = tapped;

        m_TextButton.Text = m_History.world + " " + m_History.season;
    }

    public void Tap()
    {
        if(m_Tapped != null)
        {
            m_Tapped(m_History);
        }
    }
}
