// Stand-in for the EZ GUI plugin: a tab of a tab group. Set on, it shows its panel and sets off
// the other tabs of its group, whose panels are hidden; disabled it shows state 2.
using UnityEngine;

public class UIPanelTab : UIRadioBtn
{
	public UIPanel panel;

	public override bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set
		{
			m_controlIsEnabled = value;
			SetState(value ? (m_value ? 0 : 1) : 2);
		}
	}

	protected override void ShowValue(bool value)
	{
		if (m_controlIsEnabled)
			SetState(value ? 0 : 1);
		if (panel != null)
			panel.StartTransition(value ? UIPanelManager.SHOW_MODE.OFF_TO_ON : UIPanelManager.SHOW_MODE.ON_TO_OFF_IMMEDIATELY);
	}
}
