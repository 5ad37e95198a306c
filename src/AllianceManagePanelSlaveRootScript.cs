/*
 * Root of the slave-alliance tab. It requests the slave list, stores the result and passes it to
 * the leader or member sub-panel, chosen by the app's m_is_leader flag. TapSlave hides the unused
 * panel and reloads.
 */
using UnityEngine;
using AllianceNS;

[AddComponentMenu("")]
public class AllianceManagePanelSlaveRootScript : AllianceManagePanelSelectBaseScript
{
	public SIM_AllianceManageSlave m_SimData;

	// リーダー用コンポーネント
	public AllianceManagePanelSlaveScript 		m_Leader;
	// メンバー用コンポーネント
	public AllianceManagePanelSlaveMemberScript m_Member;

	// 通信
	protected CNetManageSlaveRequest			m_NetManageSlaveRequest = new CNetManageSlaveRequest();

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
		if( m_AppScript.m_is_leader == true ){
			// The data is assigned before Setup because Setup reads m_SimData.
			m_Leader.m_SimData = m_SimData;
			m_Leader.Setup();
		}else{
			m_Member.m_SimData = m_SimData;
			m_Member.Setup();
		}
		m_Mode = EXEC_MODE.EM_NORMAL;
	}

	//============================================================
	// 外部インターフェイス
	//------------------------------------------------------------
	public void Restart()
	{
		m_Mode = EXEC_MODE.EM_INIT;
		m_AppScript.m_NetAccess.ProcessNetAccess( m_NetManageSlaveRequest, NetDone );
	}

	//============================================================
	// コールバック
	//------------------------------------------------------------
	void TapSlave()
	{
		// Hides the panel that does not match the leader flag, then requests the list again.
		Tap();
		Restart();
	}
}
