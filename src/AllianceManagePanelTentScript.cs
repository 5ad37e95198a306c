/*
 * Shows one page of tent entries in a scroll list and pages through them. Restart sends
 * m_NetManageRequestTentRequest through ProcessNetAccess, and NetDone stores the reply and calls
 * Setup to rebuild the rows and the page label. The Tap methods call Init on that request with a
 * target page before Restart. Tapping a row passes its training_id to ToCalvary.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManagePanelTentScript : AllianceManagePanelBaseScript
{
	// Data
	public SIM_AllianceManageRequestTent m_SimData;

	//
	public UIScrollList m_ScrollList;
	public GameObject m_PrefabRequest;

	public SpriteText m_PageText;

	//
	protected AllianceNS.CNetManageRequestTentRequest m_NetManageRequestTentRequest = new AllianceNS.CNetManageRequestTentRequest();


	//
#region Callbacks
	public void Setup()
	{
		m_ScrollList.ClearList(true);
		for (int i = 0 ; i < m_SimData.tents.Length ; i ++) {
			AddListItem(m_SimData.tents[i]);
		}

		// For example, page 3 of 7 is shown as "3/7".
		m_PageText.Text = string.Format("{0}/{1}", m_SimData.page, m_SimData.page_max);
	}


	//
	private void NetDone()
	{
		// On error the panel calls m_AppScript.Exit and m_Mode stays at EM_INIT.
		if (m_NetManageRequestTentRequest.IsError()) {
			m_AppScript.Exit();
			return;
		}

		m_SimData = m_NetManageRequestTentRequest.ResponseData.data;
		Setup();

		// m_Mode becomes EM_NORMAL only after Setup has rebuilt the rows.
		m_Mode = EXEC_MODE.EM_NORMAL;
		
	}
	public void Restart()
	{
		m_Mode = EXEC_MODE.EM_INIT;
		this.m_AppScript.m_NetAccess.ProcessNetAccess(m_NetManageRequestTentRequest, new Shop.Done(NetDone));
	}
	private void Callback(SIM_AllianceManageRequestTent.Tent data)
	{
		System.Action action = () => {
			m_AppScript.ToCalvary(data.training_id);
		};
		
		action();
	}
	private void TapNext()
	{
		if (m_SimData.page >= m_SimData.page_max) {
			return;
		}
		m_NetManageRequestTentRequest.Init(m_SimData.page + 1);
		Restart();
	}
	private void TapBefore()
	{
		if (m_SimData.page <= 1) {
			return;
		}
		m_NetManageRequestTentRequest.Init(m_SimData.page - 1);
		Restart();
	}
	private void TapFirst()
	{
		// Already on page 1 or below, nothing is sent. Otherwise page 1 is requested.
		if (m_SimData.page <= 1) {
			return;
		}
		m_NetManageRequestTentRequest.Init(1);
		Restart();
	}
	private void TapLast()
	{
		if (m_SimData.page >= m_SimData.page_max) {
			return;
		}
		m_NetManageRequestTentRequest.Init(m_SimData.page_max);
		Restart();
	}
	private void AddListItem(SIM_AllianceManageRequestTent.Tent data)
	{
		GameObject obj = Object.Instantiate(m_PrefabRequest) as GameObject;
		obj.SetActive(true);
		AllianceManageItemTentScript script = obj.GetComponentInChildren<AllianceManageItemTentScript>();
		script.Init(data, new AllianceManageItemTentScript.Callback(Callback));

		m_ScrollList.AddItem(obj);
	}

#endregion


};
