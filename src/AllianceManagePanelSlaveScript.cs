/*
 * Lists one page of the alliances held as slaves, and lets the player jump to one or release it.
 * Paging works like the other manage panels: a Tap method sets the page on
 * m_NetManageSlaveRequest, Restart sends it, and NetDone stores the reply and calls Setup.
 * Releasing runs as a coroutine. It asks for confirmation, sends the release request and then
 * re-fetches the list with the same list request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AllianceManagePanelSlaveScript : AllianceManagePanelBaseScript
{
	// Data
	public SIM_AllianceManageSlave m_SimData;

	//
	public UIScrollList m_ScrollList;
	public GameObject m_PrefabRequest;

	public SpriteText m_PageText;

	//
	protected AllianceNS.CNetManageSlaveRequest m_NetManageSlaveRequest = new AllianceNS.CNetManageSlaveRequest();
	protected AllianceNS.CNetManageSlaveReleaseRequest m_NetManageSlaveReleaseRequest = new AllianceNS.CNetManageSlaveReleaseRequest();


	//
#region Callbacks
	private void AddListItem(SIM_AllianceManageSlave.Slave data) {
		GameObject obj = Object.Instantiate(m_PrefabRequest) as GameObject;
		obj.SetActive(true);
		AllianceManageItemSlaveScript script = obj.GetComponentInChildren<AllianceManageItemSlaveScript>();
		// Each row gets two callbacks: one jumps to the slave's alliance and one starts the
		// release flow for that row's data.
		script.Init(data, new AllianceManageItemSlaveScript.Callback(CallbackJump), new AllianceManageItemSlaveScript.Callback(CallbackDispose));

		// Passing true includes inactive children, so every NinePartsWindow in the row runs
		// CreateWindow before the row is added to the list.
		NinePartsWindow[] windows = obj.GetComponentsInChildren<NinePartsWindow>(true);
		for (int i = 0 ; i < windows.Length ; i ++) {
			windows[i].CreateWindow();
		}

		m_ScrollList.AddItem(obj);
	}
	public void Setup()
	{
		m_ScrollList.ClearList(true);
		for (int i = 0 ; i < m_SimData.slaves.Length ; i ++) {
			AddListItem(m_SimData.slaves[i]);
		}

		m_PageText.Text = string.Format("{0}/{1}", m_SimData.page, m_SimData.page_max);
	}


	//
	private void NetDone()
	{
		// A failed page load calls m_AppScript.Exit here. The release flow below only stops on
		// errors.
		if (m_NetManageSlaveRequest.IsError()) {
			m_AppScript.Exit();
			return;
		}

		m_SimData = m_NetManageSlaveRequest.ResponseData.data;
		Setup();

		m_Mode = EXEC_MODE.EM_NORMAL;

	}
	public void Restart()
	{
		m_Mode = EXEC_MODE.EM_INIT;
		this.m_AppScript.m_NetAccess.ProcessNetAccess(m_NetManageSlaveRequest, new Shop.Done(NetDone));
	}
	private void CallbackJump(SIM_AllianceManageSlave.Slave data)
	{
		m_AppScript.ToSlave(data.alliance_id);
	}
	private void CallbackDispose(SIM_AllianceManageSlave.Slave data)
	{
		StartCoroutine(CoSlaveDisposeFlow(data));
	}
	private void TapNext()
	{
		if (m_SimData.page >= m_SimData.page_max) {
			return;
		}
		m_NetManageSlaveRequest.Init(m_SimData.page + 1);
		Restart();
	}
	private void TapBefore()
	{
		if (m_SimData.page <= 1) {
			return;
		}
		m_NetManageSlaveRequest.Init(m_SimData.page - 1);
		Restart();
	}
	private void TapFirst()
	{
		if (m_SimData.page <= 1) {
			return;
		}
		m_NetManageSlaveRequest.Init(1);
		Restart();
	}
	private void TapLast()
	{
		if (m_SimData.page >= m_SimData.page_max) {
			return;
		}
		m_NetManageSlaveRequest.Init(m_SimData.page_max);
		Restart();
	}
	/// <summary>
	/// 奴隷解放処理
	/// </summary>
	private IEnumerator CoSlaveDisposeFlow(SIM_AllianceManageSlave.Slave data) {
		// 確認ダイアログ
		GameObject window = Object.Instantiate(ResourceManager.Load("SIM/Alliance/AllianceManage/Prefabs/AlcWindow_Confirm")) as GameObject;
		if (window == null) {
			yield break;
		}
		SceneManager.AppendSceneRoot(window);
		GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
		AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
		// If the confirm window lacks either component, the flow ends before any request is sent.
		if (gWnd == null || script == null) {
			yield break;
		}
		// The message comes from the string table, and its [VALUE_01] placeholder is replaced with
		// the slave's name.
		string message = MLTable.GetString((ushort)111);
		message = message.Replace("[VALUE_01]", data.name);
		gWnd.m_Text = message;

		// Checks once per frame until the window's Status leaves NONE.
		while (script.Status == AllianceWindowBaseScript.STATUS.NONE) {
			yield return null;
		}

		// The status is copied before the window is destroyed, because the switch needs it after
		// Destroy.
		AllianceWindowBaseScript.STATUS status = script.Status;

		Object.Destroy(window);

		// CANCEL or CLOSE ends the flow. Any other status goes on to the release request.
		switch (status) {
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
			yield break;
		}

		// 解放通信
		m_NetManageSlaveReleaseRequest.Init(data.alliance_id);
		// Access runs as a nested coroutine, so IsError is checked only after the reply has
		// arrived.
		yield return StartCoroutine(m_AppScript.m_NetAccess.Access(m_NetManageSlaveReleaseRequest));
		if (m_NetManageSlaveReleaseRequest.IsError()) {
			yield break;
		}

		// 再取得
		yield return StartCoroutine(m_AppScript.m_NetAccess.Access(m_NetManageSlaveRequest));

		// Errors in this flow end it without calling Exit, and the list already on screen stays as
		// it is.
		if (m_NetManageSlaveRequest.IsError()) {
			yield break;
		}

		m_SimData = m_NetManageSlaveRequest.ResponseData.data;
		Setup();
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable() {
		// Rows are rebuilt when the panel is re-enabled, but only once data has been loaded.
		if (m_SimData != null) {
			Setup();
		}
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	private void OnDisable() {
	}
#endregion
};
