/*
 * Boot step for the alliance scenes. It reads the alliance id, source scene and two jump flags
 * from AppGlobal, resetting each one there after reading. It then gets alliance data, either from
 * a running prefetch or by its own request. On error it goes to City. Otherwise it stores the data
 * in AllianceContextScript and loads the manage, board or top scene for the player's own alliance,
 * or the others' top scene for any other alliance.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Alliance のシーンの起動
/// </summary>
[AddComponentMenu("")]
public class AllianceBootScript : MonoBehaviour
{
	public ShopNetAccessScript			m_NetAccess;
	protected AllianceNS.CNetAllianceRequest	m_NetAllianceRequest = new AllianceNS.CNetAllianceRequest();
	public int							m_DebugAllianceID = -1; // デバッグ用


	/// <summary>
	/// Takes CAllianceBootPrefetch's result, so that prefetch must be the one running; the result
	/// replaces the local request object.
	/// </summary>
	IEnumerator WaitPrefetch()
	{
		while(CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY) {
			yield return null;
		}
		
		m_NetAllianceRequest = CAllianceBootPrefetch.s_Result;	// プリフェッチ結果をセット
		CommonPrefetch.Reset();
	}


	IEnumerator coStart()
	{
		// A positive debug id is written to AppGlobal first, so the read below picks it up.
		if(m_DebugAllianceID > 0) {
			AppGlobal.SetAllianceID(m_DebugAllianceID, "AllianceReboot");
		}

		AppGlobal.RecvAllianceID(ref AllianceContextScript.s_AllianceID, ref AllianceContextScript.s_SceneFrom);
		AppGlobal.SetAllianceID(-1, string.Empty);	// リセットする

		bool bJumpManage = false;
		AppGlobal.GetAllianceManageJump(ref bJumpManage);
		AppGlobal.SetAllianceManageJump(false);	// リセットしておく

		bool bJumpBBS = false;
		AppGlobal.GetAllianceBBSJump(ref bJumpBBS);
		AppGlobal.SetAllianceBBSJump(false);	// リセットしておく

		if(CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE) {
			yield return StartCoroutine(WaitPrefetch());
		}
		else {
			// 通信
			if(m_NetAccess) {
				m_NetAllianceRequest.Init(AllianceContextScript.s_AllianceID);
				yield return StartCoroutine(m_NetAccess.Access(m_NetAllianceRequest));
			}
		}

		if(m_NetAllianceRequest.IsError()) {
			CNetworkPrefetch.instance.Prefetch("City");
			SceneManager.LoadLevel("City");
			yield break;
		}

		AllianceContextScript.s_SIMAlliance = m_NetAllianceRequest.ResponseData.data;

		// 自分の加盟している同盟なら表示する
		if(m_NetAllianceRequest.ResponseData.data.is_my_alliance != 0) {
			// The manage jump wins over the board jump when both are set.
			if(bJumpManage) {
				// 管理シーンへ
				SceneManager.LoadLevel("AllianceManage");
			}
			else if(bJumpBBS) {
				SceneManager.LoadLevel("AllianceBBS_TOP");
			}
			else {
				SceneManager.LoadLevel("AllianceTOP");
			}
		}
		else {
			SceneManager.LoadLevel("AllianceTOPOthers");
		}
	}

	void Start()
	{
		StartCoroutine(coStart());
	}

}
