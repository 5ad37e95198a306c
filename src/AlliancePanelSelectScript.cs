/*
 * Brings the assigned panel in through the panel manager when tapped.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AlliancePanelSelectScript : MonoBehaviour
{
	public UIPanelManager m_Manager;
	public UIPanel m_ActivatePanel;

	private void Tap() {
		m_Manager.BringIn( m_ActivatePanel );
	}
}
