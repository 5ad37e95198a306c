// Stand-in for the EZ GUI plugin: a panel of controls shown and hidden as a whole. Transitions
// take no time: the panel's object is activated or deactivated at once.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public bool IsTransitioning
	{
		get { return false; }
	}

	public void StartTransition(UIPanelManager.SHOW_MODE mode)
	{
		gameObject.SetActive(mode == UIPanelManager.SHOW_MODE.OFF_TO_ON);
	}
}
