/*
 * Runs the alliance request screen. It plays background music, restarts the request panel behind a
 * black screen and waits until its mode reaches EM_NORMAL. It then fades in over 0.2 seconds with
 * input locked. Exit leaves through TapReturn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AllianceRequestAppScript : AllianceSubAppBaseScript
{
	public AllianceRequestPanelRequestScript	m_PanelManageRequest;
	public AllianceRequestPanelTowerScript		m_PanelManageTower;
	public AllianceRequestPanelSlaveScript		m_PanelManageSlave;

	public void Exit()
	{
		TapReturn();
	}
	
	protected override IEnumerator CoStart(){
		FadeManager.SetBlack();
		// Without a request panel assigned, the fade-in starts at once.
		if ( m_PanelManageRequest )
		{
			m_PanelManageRequest.Restart();
			while( m_PanelManageRequest.Mode != AllianceRequestPanelBaseScript.EXEC_MODE.EM_NORMAL ) yield return null;
		}
		if ( m_uiManager != null ) m_uiManager.LockInput();
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		if ( m_uiManager != null ) m_uiManager.UnlockInput();
	}

	public override void Start(){
		BGMManager.Play(BGMManager.RequestID.BGM_010);
		StartCoroutine( CoStart() );
	}
}
