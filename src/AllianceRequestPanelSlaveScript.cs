/*
 * Shows a paged list of Slave entries for the current alliance. Restart and the paging taps set
 * the page on the reused request, and DoRestart sends it. NetDone stores the response, and Setup
 * rebuilds the scroll list and page label. Tapping an item passes that entry's alliance id to the
 * app's ToSlave.
 */
using UnityEngine;
using AllianceNS;

[AddComponentMenu("")]
public class AllianceRequestPanelSlaveScript : AllianceRequestPanelBaseScript
{
	/// <summary>
	/// Null until the first fetch succeeds; the paging taps read page and page_max from it.
	/// </summary>
	public SIM_AllianceManageSlave				m_SimData = null;

	public UIScrollList							m_ScrollList;
	public GameObject							m_PrefabRequest;
	public SpriteText							m_PageText;

	protected CNetManageSlaveRequest			m_NetManageSlaveRequest = new CNetManageSlaveRequest();

	void AddListItem( SIM_AllianceManageSlave.Slave data )
	{
		GameObject item = GameObject.Instantiate(m_PrefabRequest) as GameObject;
		item.SetActive(true);
		
		AllianceRequestItemSlaveScript scr = item.GetComponentInChildren<AllianceRequestItemSlaveScript>();
		scr.Init( data, new AllianceRequestItemSlaveScript.Callback( CallbackJump ) );

		m_ScrollList.AddItem( item );
	}
	
	/// <summary>
	/// Clears the list first so items never pile up across pages; page 3 of 5 shows "3/5".
	/// </summary>
	public void Setup()
	{
		m_ScrollList.ClearList(true);	
		
		for (int i = 0; i < m_SimData.slaves.Length; i++)
		{
			AddListItem( m_SimData.slaves[i] );
		}
		m_PageText.Text = string.Format( "{0}/{1}", m_SimData.page, m_SimData.page_max );
	}

	/// <summary>
	/// On error the app exits and the mode stays EM_INIT.
	/// </summary>
	private void NetDone()
	{
		if (m_NetManageSlaveRequest.IsError())
		{
			m_AppScript.Exit();
			return;
		}
		
		m_SimData = m_NetManageSlaveRequest.ResponseData.data;
		Setup();
		
		m_Mode = EXEC_MODE.EM_NORMAL;
	}

	void DoRestart()
	{
		m_Mode = EXEC_MODE.EM_INIT;
		
		m_AppScript.m_NetAccess.ProcessNetAccess( m_NetManageSlaveRequest, new Shop.Done(NetDone) );
	}

	public void Restart()
	{
		m_NetManageSlaveRequest.Init( AllianceContextScript.s_AllianceID, 1 );
		DoRestart();
	}

	private void CallbackJump( SIM_AllianceManageSlave.Slave data )
	{
		m_AppScript.ToSlave( data.alliance_id );
	}

	/// <summary>
	/// On page 3 of 5 this requests page 4; on page 5 it does nothing.
	/// </summary>
	private void TapNext()
	{
		if (m_SimData.page >= m_SimData.page_max)
			return;

		m_NetManageSlaveRequest.Init( AllianceContextScript.s_AllianceID, m_SimData.page+1 );
		DoRestart();
	}

	private void TapBefore()
	{
		if (m_SimData.page <= 1)
			return;
		
		m_NetManageSlaveRequest.Init( AllianceContextScript.s_AllianceID, m_SimData.page-1 );
		DoRestart();
	}

	private void TapFirst()
	{
		if (m_SimData.page <= 1)
			return;
		
		m_NetManageSlaveRequest.Init( AllianceContextScript.s_AllianceID, 1 );
		DoRestart();
	}

	/// <summary>
	/// On page 2 of 5 this jumps straight to page 5.
	/// </summary>
	private void TapLast()
	{
		if (m_SimData.page >= m_SimData.page_max)
			return;
		
		m_NetManageSlaveRequest.Init( AllianceContextScript.s_AllianceID, m_SimData.page_max );
		DoRestart();
	}

	private void TapTab()
	{
		Restart();
	}
}
