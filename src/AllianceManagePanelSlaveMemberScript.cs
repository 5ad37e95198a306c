/*
 * Member view of the slave alliance list. It fetches a page through the callback-based
 * ProcessNetAccess, and NetDone stores the result and calls Setup. Setup fills the scroll list
 * with one item per slave and shows the page position. Each item jumps to its alliance. The page
 * buttons re-Init the request with a target page and restart, and they do nothing at the first or
 * last page. m_SimData is set either by NetDone here or by the root panel before it calls Setup.
 */
using UnityEngine;
using AllianceNS;

[AddComponentMenu("")]
public class AllianceManagePanelSlaveMemberScript : AllianceManagePanelBaseScript
{
	public SIM_AllianceManageSlave m_SimData; 

	public UIScrollList	m_ScrollList;
	public GameObject	m_PrefabRequest;

	// ページテキスト
	public SpriteText	m_PageText;

	// 通信
	protected CNetManageSlaveRequest	m_NetManageSlaveRequest = new CNetManageSlaveRequest();

//============================================================

	void AddListItem( SIM_AllianceManageSlave.Slave data )
	{
// インスタンス化
		GameObject item = GameObject.Instantiate( m_PrefabRequest ) as GameObject;
		item.SetActive( true );
		// The item gets its slave data and the jump callback.
		AllianceManageItemSlaveMemberScript slave = item.GetComponentInChildren<AllianceManageItemSlaveMemberScript>();
		slave.Init( data, new AllianceManageItemSlaveMemberScript.Callback(CallbackJump) );
		// CreateWindow runs on every NinePartsWindow in the item, including inactive ones, because
		// of the true argument.
		NinePartsWindow[] win = item.GetComponentsInChildren<NinePartsWindow>(true);
		for( int i = 0; i < win.Length; i++ ){
			win[i].CreateWindow();
		}
		m_ScrollList.AddItem( item );
	}

	//============================================================

	public void Setup()
	{
		// The list is cleared and rebuilt from m_SimData.slaves on every call, so OnEnable can
		// call this safely again.
		m_ScrollList.ClearList(true);
		for( int i = 0; i < m_SimData.slaves.Length; i++ ){
			AddListItem( m_SimData.slaves[i] );
		}
		// For example, page 2 of 5 shows "2/5".
		m_PageText.Text = string.Format( "{0}/{1}", m_SimData.page, m_SimData.page_max );
	}

	// 通信再開処理
	//------------------------------------------------------------
	void NetDone()
	{
		if( m_NetManageSlaveRequest.IsError() == true ){
			// エラーだったら抜ける
			m_AppScript.Exit();
			return ;
		}
		m_SimData = m_NetManageSlaveRequest.ResponseData.data;
		Setup();
		m_Mode = EXEC_MODE.EM_NORMAL;
	}

	//============================================================
	// 外部インターフェイス
	//------------------------------------------------------------
	public void Restart()
	{
		m_Mode = EXEC_MODE.EM_INIT;
		// NetDone runs when the access completes and handles both error and success.
		m_AppScript.m_NetAccess.ProcessNetAccess( m_NetManageSlaveRequest, NetDone );
	}

	//============================================================
	// プロフィールをおす
	//------------------------------------------------------------
	void CallbackJump( SIM_AllianceManageSlave.Slave data )
	{
		// Jumps to the alliance of the tapped slave.
		m_AppScript.ToSlave( data.alliance_id );
	}

	//============================================================
	// ページボタン
	//------------------------------------------------------------
	void TapNext()
	{
		// Stops at the last page. For example, on page 5 of 5 Next sends nothing.
		if( m_SimData.page >= m_SimData.page_max ){
			return ;
		}
		m_NetManageSlaveRequest.Init( m_SimData.page+1 );
		Restart();
	}
	void TapBefore()
	{
		// Stops at page 1, which is treated as the first page.
		if( m_SimData.page <= 1 ){
			return ;
		}
		m_NetManageSlaveRequest.Init( m_SimData.page-1 );
		Restart();
	}
	void TapFirst()
	{
		if( m_SimData.page <= 1 ){
			return ;
		}
		m_NetManageSlaveRequest.Init( 1 );
		Restart();
	}
	void TapLast()
	{
		if( m_SimData.page >= m_SimData.page_max ){
			return ;
		}
		m_NetManageSlaveRequest.Init( m_SimData.page_max );
		Restart();
	}

//============================================================
//============================================================

	// インクリメンタルサーチパネルが閉じたら復帰
	//------------------------------------------------------------
	void OnEnable()
	{
		// Rebuilds from cached data only once something has been loaded.
		if( m_SimData != null ){
			Setup();
		}
	}

	void OnDisable()
	{
	}
}
