/*
 * Shows one page of fortress entries in a scroll list and pages through them. Restart sends
 * m_NetManageFortresRequest through ProcessNetAccess with NetDone as the completion. NetDone
 * stores the reply, and Setup rebuilds the rows and the page label. The Tap methods call Init on
 * the same request with a target page before Restart. Tapping a row passes its fortress_id to
 * ToFortress.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManagePanelTempleFortressScript : AllianceManagePanelBaseScript
{
	// Data
	public SIM_AllianceManageFortress m_SimData;


	//
	public UIScrollList m_ScrollList;
	public GameObject m_PrefabRequest;
	public SpriteText m_PageText;

	//
	protected AllianceNS.CNetManageFortreesRequest m_NetManageFortresRequest = new AllianceNS.CNetManageFortreesRequest();

	//
#region Callbacks
	public void Setup()
	{
		// Clearing first means each reload shows only the newly received page.
		m_ScrollList.ClearList(true);
		for (int i = 0 ; i < m_SimData.fortresses.Length ; i ++) {
			AddListItem(m_SimData.fortresses[i]);
		}

		m_PageText.Text = string.Format("{0}/{1}", m_SimData.page, m_SimData.page_max);
	}


	//
	private void NetDone()
	{
		// A failed request calls m_AppScript.Exit and returns before m_Mode leaves EM_INIT.
		if (m_NetManageFortresRequest.IsError()) {
			m_AppScript.Exit();
			return;
		}

		m_SimData = m_NetManageFortresRequest.ResponseData.data;
		Setup();

		m_Mode = EXEC_MODE.EM_NORMAL;
		
	}
	public void Restart()
	{
		m_Mode = EXEC_MODE.EM_INIT;
		this.m_AppScript.m_NetAccess.ProcessNetAccess(m_NetManageFortresRequest, new Shop.Done(NetDone));
	}
	private void Callback(SIM_AllianceManageFortress.Fortress data)
	{
		System.Action action = () => {
		  m_AppScript.ToFortress(data.fortress_id);
		};

		action();
	}
	private void TapNext()
	{
		if (m_SimData.page >= m_SimData.page_max) {
			return;
		}
		// From page 4 of 4 the guard returns, so no request is sent past the last page.
		m_NetManageFortresRequest.Init(m_SimData.page + 1);
		Restart();
	}
	private void TapBefore()
	{
		if (m_SimData.page <= 1) {
			return;
		}
		m_NetManageFortresRequest.Init(m_SimData.page - 1);
		Restart();
	}
	private void TapFirst()
	{
		if (m_SimData.page <= 1) {
			return;
		}
		m_NetManageFortresRequest.Init(1);
		Restart();
	}
	private void TapLast()
	{
		if (m_SimData.page >= m_SimData.page_max) {
			return;
		}
		m_NetManageFortresRequest.Init(m_SimData.page_max);
		Restart();
	}
	private void AddListItem(SIM_AllianceManageFortress.Fortress data)
	{
		// Each copy is activated, so an inactive prefab still gives visible rows.
		GameObject obj = Object.Instantiate(m_PrefabRequest) as GameObject;
		obj.SetActive(true);
		AllianceManageItemFortressScript script = obj.GetComponentInChildren<AllianceManageItemFortressScript>();
		script.Init(data, new AllianceManageItemFortressScript.Callback(Callback));

		m_ScrollList.AddItem(obj);
	}

#endregion


};
