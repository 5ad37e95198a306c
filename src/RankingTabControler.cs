/*
 * Manages the strip of ranking tabs. It gathers the tabs for one ranking screen into m_Tabs, turns
 * on the tab that matches the response's ranking type, and shows only as many tabs as there are
 * slot positions. Setup and SetupNation build the report strip, cloning an event tab and panel for
 * each entry in ranking_common._event and putting them ahead of the fixed tabs. SetupArena and
 * SetupRaid build the four-tab arena strip. Both strips share m_TabStartIndex and m_IndexMax with
 * the scroll handlers, so a setup method must run before any scroll tap.
 */
using System;
using UnityEngine;

public class RankingTabControler : MonoBehaviour
{
	public RankingViewManager m_RankingViewManager;

	public UIButton m_ScrollUp;

	public UIButton m_ScrollDown;

	public UIButton m_ScrollUpArena;

	public UIButton m_ScrollDownArena;

	public GameObject m_TabsReport;

	public GameObject m_TabAlliance;

	public GameObject m_TabPersonal;

	public GameObject m_TabAttack;

	public GameObject m_TabDefence;

	public GameObject m_TabNation;

	public GameObject m_TabEvent;

	/// <summary>
	/// Slot markers for the report strip: their count is how many tabs show at once, and each
	/// visible tab takes the local position of its slot.
	/// </summary>
	public GameObject[] m_TabPos;

	/// <summary>
	/// Slot markers for the arena strip, used the same way by PlaceTagArena.
	/// </summary>
	public GameObject[] m_TabPos_Arena;

	public GameObject m_TabsArena;

	public GameObject m_TabArena;

	public GameObject m_TabArenaLastWeek;

	public GameObject m_TabRaid;

	public GameObject m_TabRaidLastWeek;

	/// <summary>
	/// Every tab of the current strip in scroll order; each setup method rebuilds it and the
	/// placement methods index into it.
	/// </summary>
	protected GameObject[] m_Tabs;

	/// <summary>
	/// Index in m_Tabs of the first visible tab; the scroll handlers keep it between 0 and
	/// m_IndexMax.
	/// </summary>
	protected int m_TabStartIndex;

	/// <summary>
	/// Largest start index, tab count minus slot count; zero or less means all tabs fit and the
	/// scroll buttons are hidden.
	/// </summary>
	protected int m_IndexMax;

	/// <summary>
	/// Event tabs cloned by SetupEvent, in the same order as ranking_common._event, so
	/// ActivateEventTab can find one by event index.
	/// </summary>
	protected GameObject[] m_InstantiateTabs;

	public GameObject m_EventPanel;

	/// <summary>
	/// Hides the report strip, shows the arena strip and turns on the tab for the ranking type: 6,
	/// 7, 11 and 12 map to the four arena and raid tabs, and any other type turns on none.
	/// SetupRaid does the same steps.
	/// </summary>
	public void SetupArena(SIM_Ranking ranking_top)
	{
		m_TabsReport.SetActive(value: false);
		m_TabsArena.SetActive(value: true);
		switch (ranking_top.ranking_common.type)
		{
		case 6:
			m_TabArena.GetComponent<UIPanelTab>().Value = true;
			break;
		case 7:
			m_TabArenaLastWeek.GetComponent<UIPanelTab>().Value = true;
			break;
		case 11:
			m_TabRaid.GetComponent<UIPanelTab>().Value = true;
			break;
		case 12:
			m_TabRaidLastWeek.GetComponent<UIPanelTab>().Value = true;
			break;
		}
		// This order fixes scroll positions: SetupTabsArena starts at index 2 for type 11 so that
		// the raid tabs come into view.
		m_Tabs = new GameObject[4];
		m_Tabs[0] = m_TabArena;
		m_Tabs[1] = m_TabArenaLastWeek;
		m_Tabs[2] = m_TabRaid;
		m_Tabs[3] = m_TabRaidLastWeek;
		SetupTabsArena(ranking_top);
	}

	public void SetupRaid(SIM_Ranking ranking_top)
	{
		m_TabsReport.SetActive(value: false);
		m_TabsArena.SetActive(value: true);
		switch (ranking_top.ranking_common.type)
		{
		case 6:
			m_TabArena.GetComponent<UIPanelTab>().Value = true;
			break;
		case 7:
			m_TabArenaLastWeek.GetComponent<UIPanelTab>().Value = true;
			break;
		case 11:
			m_TabRaid.GetComponent<UIPanelTab>().Value = true;
			break;
		case 12:
			m_TabRaidLastWeek.GetComponent<UIPanelTab>().Value = true;
			break;
		}
		m_Tabs = new GameObject[4];
		m_Tabs[0] = m_TabArena;
		m_Tabs[1] = m_TabArenaLastWeek;
		m_Tabs[2] = m_TabRaid;
		m_Tabs[3] = m_TabRaidLastWeek;
		SetupTabsArena(ranking_top);
	}

	/// <summary>
	/// Finds the CEventManage whose m_SimData.type equals the event's type, with the last match
	/// winning if several do, and returns null without creating anything when none matches.
	/// Otherwise it clones the m_TabEvent and m_EventPanel templates under the templates' parents
	/// and positions and writes the tab label. It stores the tab and panel in the manage record and
	/// makes the tab call the named method on m_RankingViewManager.
	/// </summary>
	private GameObject SetupEvent(SIM_RankingEvent _event, string method, ref RankingViewManager.CEventManage[] EventObjects)
	{
		RankingViewManager.CEventManage cEventManage = null;
		for (int i = 0; i < EventObjects.Length; i++)
		{
			if (EventObjects[i].m_SimData.type == _event.type)
			{
				cEventManage = EventObjects[i];
			}
		}
		if (cEventManage == null)
		{
			return null;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(m_TabEvent) as GameObject;
		gameObject.SetActive(value: true);
		gameObject.transform.parent = m_TabEvent.transform.parent;
		gameObject.transform.localPosition = m_TabEvent.transform.localPosition;
		UIPanelTab component = gameObject.GetComponent<UIPanelTab>();
		cEventManage.m_Tab = component;
		SimpleSpriteSystemFont componentInChildren = gameObject.GetComponentInChildren<SimpleSpriteSystemFont>();
		componentInChildren.m_Text = _event.tab_name;
		componentInChildren.SetText();
		component.scriptWithMethodToInvoke = m_RankingViewManager;
		component.methodToInvoke = method;
		GameObject gameObject2 = UnityEngine.Object.Instantiate(m_EventPanel) as GameObject;
		gameObject2.SetActive(value: true);
		gameObject2.transform.parent = m_EventPanel.transform.parent;
		gameObject2.transform.localPosition = m_EventPanel.transform.localPosition;
		UIPanel panel = gameObject2.GetComponent<UIPanel>();
		cEventManage.m_Panel = panel;
		cEventManage.m_View.m_ScrollList = gameObject2.GetComponentInChildren<UIScrollList>();
		cEventManage.m_View.m_ArrowSlider = gameObject2.GetComponentInChildren<ArrowSliderScript>().gameObject;
		component.panel = panel;
		RankingEventPanel componentInChildren2 = gameObject2.GetComponentInChildren<RankingEventPanel>();
		componentInChildren2.Init(_event);
		// The panel is left inactive once its RankingEventPanel is initialised, so only the new
		// tab is visible.
		gameObject2.SetActive(value: false);
		component.Start();
		return gameObject;
	}

	/// <summary>
	/// Turns on the event tab whose _event entry has the same type as the ranking, using that index
	/// into m_InstantiateTabs; does nothing when there are no events or no match.
	/// </summary>
	private void ActivateEventTab(SIM_RankingCommon ranking_common)
	{
		if (ranking_common._event == null)
		{
			return;
		}
		for (int i = 0; i < ranking_common._event.Length; i++)
		{
			if (ranking_common.type == ranking_common._event[i].type)
			{
				m_InstantiateTabs[i].GetComponent<UIPanelTab>().Value = true;
				return;
			}
		}
	}

	/// <summary>
	/// Selects the report tab for the ranking type: 0, 1, 2, 3 and 10 map to fixed tabs, and any
	/// other type is looked up among the event tabs. It then resets the window to the first tab and
	/// shows the scroll buttons only when m_Tabs outnumbers m_TabPos.
	/// </summary>
	private void SetupTabs(SIM_Ranking ranking_top)
	{
		m_TabsArena.SetActive(value: false);
		m_TabStartIndex = 0;
		switch (ranking_top.ranking_common.type)
		{
		case 0:
			m_TabAlliance.GetComponent<UIPanelTab>().Value = true;
			break;
		case 1:
			m_TabPersonal.GetComponent<UIPanelTab>().Value = true;
			break;
		case 2:
			m_TabAttack.GetComponent<UIPanelTab>().Value = true;
			break;
		case 3:
			m_TabDefence.GetComponent<UIPanelTab>().Value = true;
			break;
		case 10:
			m_TabNation.GetComponent<UIPanelTab>().Value = true;
			break;
		default:
			ActivateEventTab(ranking_top.ranking_common);
			break;
		}
		// Example: two events in Setup give 6 tabs; with 4 slots m_IndexMax is 2, so the window
		// can start at index 0, 1 or 2.
		m_IndexMax = m_Tabs.Length - m_TabPos.Length;
		if (m_IndexMax <= 0)
		{
			m_ScrollUp.gameObject.SetActive(value: false);
			m_ScrollDown.gameObject.SetActive(value: false);
		}
		else
		{
			m_ScrollUp.gameObject.SetActive(value: true);
			m_ScrollDown.gameObject.SetActive(value: true);
		}
		PlaceTag();
	}

	/// <summary>
	/// Builds the nation variant: event tabs first, then Alliance, Personal and Nation, so m_Tabs
	/// holds the event count plus 3 entries, with Attack and Defence hidden. "TapEvent" plus the
	/// index names the manager method that each event tab calls.
	/// </summary>
	public void SetupNation(SIM_Ranking ranking_top, ref RankingViewManager.CEventManage[] EventObjects)
	{
		m_TabNation.SetActive(value: true);
		m_TabAttack.SetActive(value: false);
		m_TabDefence.SetActive(value: false);
		int num = 0;
		if (ranking_top.ranking_common._event != null)
		{
			num = ranking_top.ranking_common._event.Length;
		}
		m_Tabs = new GameObject[num + 3];
		m_InstantiateTabs = new GameObject[num];
		for (int i = 0; i < num; i++)
		{
			m_InstantiateTabs[i] = SetupEvent(ranking_top.ranking_common._event[i], "TapEvent" + i, ref EventObjects);
			m_Tabs[i] = m_InstantiateTabs[i];
		}
		m_Tabs[num] = m_TabAlliance;
		m_Tabs[num + 1] = m_TabPersonal;
		m_Tabs[num + 2] = m_TabNation;
		SetupTabs(ranking_top);
	}

	/// <summary>
	/// Builds the standard variant: event tabs, then Alliance, Personal, Attack and Defence, so
	/// m_Tabs holds the event count plus 4 entries; Nation is hidden.
	/// </summary>
	public void Setup(SIM_Ranking ranking_top, ref RankingViewManager.CEventManage[] EventObjects)
	{
		m_TabNation.SetActive(value: false);
		m_TabAttack.SetActive(value: true);
		m_TabDefence.SetActive(value: true);
		int num = 0;
		if (ranking_top.ranking_common._event != null)
		{
			num = ranking_top.ranking_common._event.Length;
		}
		m_Tabs = new GameObject[num + 4];
		m_InstantiateTabs = new GameObject[num];
		for (int i = 0; i < num; i++)
		{
			m_InstantiateTabs[i] = SetupEvent(ranking_top.ranking_common._event[i], "TapEvent" + i, ref EventObjects);
			m_Tabs[i] = m_InstantiateTabs[i];
		}
		m_Tabs[num] = m_TabAlliance;
		m_Tabs[num + 1] = m_TabPersonal;
		m_Tabs[num + 2] = m_TabAttack;
		m_Tabs[num + 3] = m_TabDefence;
		SetupTabs(ranking_top);
	}

	/// <summary>
	/// Each scroll handler moves the window by one tab and clamps it to 0..m_IndexMax, so a tap
	/// past either end leaves it in place; the Arena pair do the same for the arena strip.
	/// </summary>
	private void TapTabScrollUpButton()
	{
		m_TabStartIndex--;
		m_TabStartIndex = Math.Max(m_TabStartIndex, 0);
		PlaceTag();
	}

	private void TapTabScrollDownButton()
	{
		m_TabStartIndex++;
		m_TabStartIndex = Math.Min(m_TabStartIndex, m_IndexMax);
		PlaceTag();
	}

	private void TapTabScrollUpButtonArena()
	{
		m_TabStartIndex--;
		m_TabStartIndex = Math.Max(m_TabStartIndex, 0);
		PlaceTagArena();
	}

	private void TapTabScrollDownButtonArena()
	{
		m_TabStartIndex++;
		m_TabStartIndex = Math.Min(m_TabStartIndex, m_IndexMax);
		PlaceTagArena();
	}

	/// <summary>
	/// Hides tabs before m_TabStartIndex, moves the following tabs onto the slots in order and
	/// activates them, then hides the rest. Example: with 6 tabs, 4 slots and a start of 1, it
	/// hides tab 0, places tabs 1 to 4 on slots 0 to 3 and hides tab 5.
	/// </summary>
	private void PlaceTag()
	{
		int i;
		for (i = 0; i < m_TabStartIndex; i++)
		{
			GameObject gameObject = m_Tabs[i];
			gameObject.gameObject.SetActive(value: false);
		}
		// With fewer tabs than slots, the extra slots stay empty instead of the loop reading past
		// the end of m_Tabs.
		int num = Math.Min(m_TabPos.Length, m_Tabs.Length);
		for (int j = 0; j < num; j++)
		{
			// i carries on from the first loop, so slot j receives tab m_TabStartIndex + j.
			GameObject gameObject2 = m_Tabs[i++];
			GameObject gameObject3 = m_TabPos[j];
			gameObject2.transform.localPosition = gameObject3.transform.localPosition;
			gameObject2.SetActive(value: true);
		}
		for (; i < m_Tabs.Length; i++)
		{
			GameObject gameObject4 = m_Tabs[i];
			gameObject4.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Picks the starting window for the arena strip. Type 11 starts at index 2, so with two slots
	/// m_TabRaid and m_TabRaidLastWeek show; every other type starts at 0.
	/// </summary>
	private void SetupTabsArena(SIM_Ranking ranking_top)
	{
		m_TabsReport.SetActive(value: false);
		switch (ranking_top.ranking_common.type)
		{
		case 6:
			m_TabStartIndex = 0;
			break;
		case 11:
			m_TabStartIndex = 2;
			break;
		default:
			m_TabStartIndex = 0;
			break;
		}
		m_IndexMax = m_Tabs.Length - m_TabPos_Arena.Length;
		if (m_IndexMax <= 0)
		{
			m_ScrollUpArena.gameObject.SetActive(value: false);
			m_ScrollDownArena.gameObject.SetActive(value: false);
		}
		else
		{
			m_ScrollUpArena.gameObject.SetActive(value: true);
			m_ScrollDownArena.gameObject.SetActive(value: true);
		}
		PlaceTagArena();
	}

	/// <summary>
	/// Same windowing as PlaceTag, but against m_TabPos_Arena.
	/// </summary>
	private void PlaceTagArena()
	{
		int i;
		for (i = 0; i < m_TabStartIndex; i++)
		{
			GameObject gameObject = m_Tabs[i];
			gameObject.gameObject.SetActive(value: false);
		}
		int num = Math.Min(m_TabPos_Arena.Length, m_Tabs.Length);
		for (int j = 0; j < num; j++)
		{
			GameObject gameObject2 = m_Tabs[i++];
			GameObject gameObject3 = m_TabPos_Arena[j];
			gameObject2.transform.localPosition = gameObject3.transform.localPosition;
			gameObject2.SetActive(value: true);
		}
		for (; i < m_Tabs.Length; i++)
		{
			GameObject gameObject4 = m_Tabs[i];
			gameObject4.gameObject.SetActive(value: false);
		}
	}
}
