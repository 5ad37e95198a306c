/*
 * Adds a leader panel and a member panel. Tap hides whichever one does not match the app script's
 * m_is_leader flag.
 */
using UnityEngine;
using AllianceNS;

[AddComponentMenu("")]
public class AllianceManagePanelSelectBaseScript : AllianceManagePanelBaseScript
{
	public UIPanel m_PanelLeader;
	public UIPanel m_PanelMember;

	// タップしたら使用しないパネルを非表示に
	public void Tap()
	{
		if( m_AppScript.m_is_leader == true ){
			m_PanelMember.gameObject.SetActive( false );
		}else{
			m_PanelLeader.gameObject.SetActive( false );
		}
	}
}
