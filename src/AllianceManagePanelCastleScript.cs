/*
 * Shows one page of the alliance's castle parts in a scroll list and pages through them. Restart
 * sends m_NetManagePartRequest through ProcessNetAccess with NetDone as the completion. NetDone
 * then replaces m_SimData, and Setup rebuilds the rows and the page label. Each Tap method first
 * calls Init on the same request with a target page and then calls Restart. Tapping a row passes
 * its part_id to ToPartInternal.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManagePanelCastleScript : AllianceManagePanelBaseScript
{
	// Data
	public SIM_AllianceManagePart m_SimData;

	//
	public UIScrollList m_ScrollList;
	public GameObject m_PrefabRequest;

	public SpriteText m_PageText;

	//
	protected AllianceNS.CNetManagePartRequest m_NetManagePartRequest = new AllianceNS.CNetManagePartRequest();


	//
#region Callbacks
	public void Setup()
	{
		// Old rows are cleared first, so only the current page is shown. An empty parts array
		// leaves the list empty but still writes the page label.
		m_ScrollList.ClearList(true);
		for (int i = 0 ; i < m_SimData.parts.Length ; i ++) {
			AddListItem(m_SimData.parts[i]);
		}

		// For example, page 2 of 5 is shown as "2/5".
		m_PageText.Text = string.Format("{0}/{1}", m_SimData.page, m_SimData.page_max);
	}


	//
	private void NetDone()
	{
		// On error the panel calls m_AppScript.Exit and returns, so m_Mode stays at EM_INIT.
		if (m_NetManagePartRequest.IsError()) {
			m_AppScript.Exit();
			return;
		}

		m_SimData = m_NetManagePartRequest.ResponseData.data;
		Setup();

		m_Mode = EXEC_MODE.EM_NORMAL;

	}
	public void Restart()
	{
		m_Mode = EXEC_MODE.EM_INIT;
		this.m_AppScript.m_NetAccess.ProcessNetAccess(m_NetManagePartRequest, new Shop.Done(NetDone));
	}
	private void Callback(SIM_AllianceManagePart.Part data)
	{
		System.Action action = () => {
			m_AppScript.ToPartInternal(data.part_id);
		};
		
		action();
	}
	private void TapNext()
	{
		if (m_SimData.page >= m_SimData.page_max) {
			return;
		}
		// The guard is page >= page_max. From page 3 of 5 this requests page 4; on page 5 nothing
		// is sent.
		m_NetManagePartRequest.Init(m_SimData.page + 1);
		Restart();
	}
	private void TapBefore()
	{
		if (m_SimData.page <= 1) {
			return;
		}
		m_NetManagePartRequest.Init(m_SimData.page - 1);
		Restart();
	}
	private void TapFirst()
	{
		if (m_SimData.page <= 1) {
			return;
		}
		m_NetManagePartRequest.Init(1);
		Restart();
	}
	private void TapLast()
	{
		if (m_SimData.page >= m_SimData.page_max) {
			return;
		}
		m_NetManagePartRequest.Init(m_SimData.page_max);
		Restart();
	}
	private void AddListItem(SIM_AllianceManagePart.Part data)
	{
		GameObject obj = Object.Instantiate(m_PrefabRequest) as GameObject;
		// The copy is activated explicitly, so an inactive prefab still produces a visible row.
		obj.SetActive(true);
		AllianceManageItemPartScript script = obj.GetComponentInChildren<AllianceManageItemPartScript>();
		script.Init(data, new AllianceManageItemPartScript.Callback(Callback));

		m_ScrollList.AddItem(obj);
	}

#endregion


};
