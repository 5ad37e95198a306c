// Stand-in for the EZ GUI plugin: shows one panel at a time; bringing one in dismisses the current one.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	public enum SHOW_MODE
	{
		OFF_TO_ON,
		ON_TO_OFF,
		ON_TO_OFF_IMMEDIATELY
	}

	protected UIPanel m_curPanel;

	public UIPanel CurrentPanel
	{
		get { return m_curPanel; }
	}

	public void BringIn(UIPanel panel)
	{
		if (m_curPanel != null && m_curPanel != panel)
			m_curPanel.StartTransition(SHOW_MODE.ON_TO_OFF);
		m_curPanel = panel;
		if (panel != null)
			panel.StartTransition(SHOW_MODE.OFF_TO_ON);
	}

	public void BringInImmediate(UIPanel panel)
	{
		if (m_curPanel != null && m_curPanel != panel)
			m_curPanel.StartTransition(SHOW_MODE.ON_TO_OFF_IMMEDIATELY);
		m_curPanel = panel;
		if (panel != null)
			panel.StartTransition(SHOW_MODE.OFF_TO_ON);
	}
}
