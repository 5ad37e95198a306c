/*
 * Controls the board screen. It switches among three tab panels and a share-management view, and
 * it waits for panel setup before fading in. CoStart reads the alliance id and the entry
 * transition, selects the matching tab, calls Setup on that panel and polls its m_bSetupped.
 * Share-management mode swaps two object groups under a fade and waits for DoneSetup from a panel.
 * CallSharingListWindow requests a thread's sharing list and opens a popup when the request
 * completes.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceBBS_TopAppScript : AllianceAppBaseScript
{
	public AllianceBBS_TopBBSScript  m_BBSTop  =null;
	public AllianceJoinBBS_TopBBSScript m_JoinBBSTop =null;
	public AllianceWorldBBS_TopBBSScript m_WorldBBSTop =null;
	public AllianceBBSJoinManage_TopBBSScript m_JoinManageTop = null;
	public UIPanelTab m_TabAllianceBBS = null;
	public UIPanelTab m_TabAllianceJoinBBS = null;
	public UIPanelTab m_TabWorldBBS = null;
	public GameObject[] m_BBSTopComponents = null;
	public GameObject[] m_BBSShareManageComponents = null;
	public SpriteText m_TitleTextSprite = null;
	/// <summary>
	/// True while the share-management view is shown, and mirrored into AppGlobal.
	/// </summary>
	private bool m_is_mode_share_manage = false;

	/// <summary>
	/// DoneSetup sets this flag, and CoUpdateWindowView clears it and waits on it.
	/// </summary>
	private bool m_bDoneSetup = false;
	private int m_alliance_id = -1;

	private static string PrefabPath = "SIM/Alliance/AllianceBBS/Prefabs/";
	protected AllianceBBSSharingList.CNetAllianceBBSSharingListRequest m_NetSharingListRequest
		= new AllianceBBSSharingList.CNetAllianceBBSSharingListRequest();

	protected override IEnumerator CoStart()
	{
		FadeManager.SetBlack();
		m_alliance_id = AllianceBBSContextScript.RecvAllianceID();

		AppGlobal.BBSTransition enter_type = AppGlobal.GetBBSTransition(false);
		// If the transition matches none of the three panels, no panel is set up and the fade-in
		// starts at once.
		if( enter_type == AppGlobal.BBSTransition.AllianceBBS )
		{
			m_TabAllianceBBS.SetState(0);
			ChangePanel( AppGlobal.BBSTransition.AllianceBBS );
			m_BBSTop.Setup();
			while( !m_BBSTop.m_bSetupped ) yield return null;
		}
		else if( enter_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
			m_TabAllianceJoinBBS.SetState(0);
			ChangePanel( AppGlobal.BBSTransition.AllianceJoinBBS );
			m_JoinBBSTop.Setup();
			while( !m_JoinBBSTop.m_bSetupped ) yield return null;
		}
		else if( enter_type == AppGlobal.BBSTransition.WorldBBS )
		{
			m_TabWorldBBS.SetState(0);
			ChangePanel( AppGlobal.BBSTransition.WorldBBS );
			m_WorldBBSTop.Setup();
			while( !m_WorldBBSTop.m_bSetupped ) yield return null;
		}
		// Input stays locked for the 0.2 s fade-in and is unlocked afterwards.
		if( m_uiManager ) m_uiManager.LockInput();

		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		if( m_uiManager ) m_uiManager.UnlockInput();
	}

	private void TapSelectBoard()
	{
		StartCoroutine( WaitFadeOut( "AllianceBBS_Select" ) );
	}

	/// <summary>
	/// Exactly one of the three panels is left active, and any value other than AllianceBBS or
	/// AllianceJoinBBS shows the world panel.
	/// </summary>
	private void ChangePanel( AppGlobal.BBSTransition bbs_type )
	{
		if( bbs_type==AppGlobal.BBSTransition.AllianceBBS )
		{
			m_TabAllianceBBS.panel.gameObject.SetActive(true);
			m_TabAllianceJoinBBS.panel.gameObject.SetActive(false);
			m_TabWorldBBS.panel.gameObject.SetActive(false);
		}
		else
		{
			m_TabAllianceBBS.panel.gameObject.SetActive(false);
			if( bbs_type==AppGlobal.BBSTransition.AllianceJoinBBS )
			{
				m_TabAllianceJoinBBS.panel.gameObject.SetActive(true);
				m_TabWorldBBS.panel.gameObject.SetActive(false);
			}
			else
			{
				m_TabAllianceJoinBBS.panel.gameObject.SetActive(false);
				m_TabWorldBBS.panel.gameObject.SetActive(true);
			}
		}
	}

	void TapTab_AllianceBBS()
	{
		ChangePanel( AppGlobal.BBSTransition.AllianceBBS );
		// A plain call that only sets this panel's started flag, after ChangePanel has already
		// activated it.
		m_BBSTop.Start();
		AppGlobal.SetBBSTransition(AppGlobal.BBSTransition.AllianceBBS, true);
	}

	void TapTab_JoinBBS()
	{
		ChangePanel( AppGlobal.BBSTransition.AllianceJoinBBS );
		m_JoinBBSTop.Start();
		AppGlobal.SetBBSTransition(AppGlobal.BBSTransition.AllianceJoinBBS, true);
	}

	void TapTab_WorldBBS()
	{
		ChangePanel( AppGlobal.BBSTransition.WorldBBS );
		m_WorldBBSTop.Start();
		AppGlobal.SetBBSTransition(AppGlobal.BBSTransition.WorldBBS, true);
	}

	private void TapNewBoard()
	{
		StartCoroutine( WaitFadeOut( "AllianceBBS_New" ) );
	}

	/// <summary>
	/// Null entries in the array are skipped.
	/// </summary>
	private void SetActiveComponents( ref GameObject[] components_obj, bool value )
	{
		int len = components_obj.Length;
		for( int i = 0; i < len; i++ )
		{
			if( components_obj[i] != null ) components_obj[i].SetActive( value );
		}
	}

	private void UpdateWindowView()
	{
		StartCoroutine( CoUpdateWindowView() );
	}

	public void DoneSetup()
	{
		m_bDoneSetup = true;
	}

	/// <summary>
	/// The steps run in this order: lock input and fade out, swap the groups and set the title,
	/// wait for a panel's DoneSetup, then fade in and unlock. If no DoneSetup arrives, the screen
	/// stays dark and locked.
	/// </summary>
	private IEnumerator CoUpdateWindowView()
	{
		if( m_uiManager ) m_uiManager.LockInput();

		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);

		// Cleared before the swap so that an earlier DoneSetup cannot end this wait.
		m_bDoneSetup = false;
		SetActiveComponents( ref m_BBSTopComponents, !m_is_mode_share_manage );
		SetActiveComponents( ref m_BBSShareManageComponents, m_is_mode_share_manage );

		if( m_is_mode_share_manage )
		{
			m_TitleTextSprite.Text = MLTable.GetString( 1222 );
		}
		else
		{
			m_TitleTextSprite.Text = MLTable.GetString( 1768 );
		}

		while( !m_bDoneSetup ) yield return null;

		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		if( m_uiManager ) m_uiManager.UnlockInput();

		yield break;
	}

	/// <summary>
	/// The view coroutine starts first and pauses at its fade. The join-manage panel then gets the
	/// alliance id, page 1 and its started flag, and the back key is redirected to
	/// TapQuitShareManage.
	/// </summary>
	private void TapShareManage()
	{
		if(!m_is_mode_share_manage)
		{
			m_is_mode_share_manage = true;
			AppGlobal.SetBBSJoinManageMode( true );
			UpdateWindowView();

			m_JoinManageTop.Init( m_alliance_id, 1 );
			m_JoinManageTop.Setup();
			// Pushed here and popped in TapQuitShareManage, with register and unregister in
			// between.
			QuitManager.PushBackDelegate();
			QuitManager.RegisterBackDelegate( TapQuitShareManage );
		}
	}

	private void TapQuitShareManage()
	{
		if(m_is_mode_share_manage)
		{
			m_is_mode_share_manage = false;
			AppGlobal.SetBBSJoinManageMode( false );

			// Leaving the mode also goes through CoUpdateWindowView, so it too waits for a
			// DoneSetup call.
			UpdateWindowView();
		
			QuitManager.UnregisterBackDelegate( TapQuitShareManage );
			QuitManager.PopBackDelegate();
		}
	}

	protected void CreateSharingListWindow()
	{
		// Runs as the completion callback of the network access, and on error no window is opened.
		if( m_NetSharingListRequest.IsError() ) return;

		m_OuterUI = Instantiate(ResourceManager.Load(PrefabPath + "AllianceBBSSharingListWindow")) as GameObject;
		if ( m_OuterUI == null ) return;

		AllianceBBSSharingListWindowScript kSharingListScript = m_OuterUI.GetComponent<AllianceBBSSharingListWindowScript>();
		if( kSharingListScript != null )
		{
			kSharingListScript.SetInitData( this.m_NetSharingListRequest.ResponseData );
		}
	}

	public void CallSharingListWindow( int thread_id )
	{
		// This only drops the reference, and the existing window object is not destroyed here.
		if ( m_OuterUI != null )
		{
			m_OuterUI = null;
		}

		m_NetSharingListRequest.Init( thread_id );
		// CreateSharingListWindow runs once the access is done.
		m_NetAccess.ProcessNetAccess( this.m_NetSharingListRequest, new Shop.Done(CreateSharingListWindow) );
	}

	private void TapReturn()
	{
		StartCoroutine( WaitFadeOut( "AllianceReboot" ) );
	}

	void Ondestroy()
	{
	}
}
