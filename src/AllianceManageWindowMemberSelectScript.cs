/*
 * Fills a window list with one row per member of the given menu and keeps the menu in m_Menu.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManageWindowMemberSelectScript : AllianceWindowBaseScript
{
	public ShopUIScrollList m_List;
	public GameObject m_PrefabItem;

	public void Init(SIM_AllianceMemberMenu menu)
	{
		m_Menu = menu;

		// Rows are appended without clearing the list first, and the copies are not activated
		// here.
		for (int i = 0 ; i < menu.members.Length ; i ++) {
			GameObject obj = Object.Instantiate(m_PrefabItem) as GameObject;
			AllianceManageItemMemberScript script = obj.GetComponentInChildren<AllianceManageItemMemberScript>();
			script.Init(menu.members[i]);

			m_List.AddItem(obj);
		}
	}

	protected SIM_AllianceMemberMenu m_Menu;
};
