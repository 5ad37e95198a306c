/*
 * Shows one server-paged list of alliance join entries and lets the user open a listed alliance or
 * end its sharing. CoAccess gets the data from a direct network request, or from the prefetch
 * result when a prefetch is not idle. It then copies the server's current and maximum page, and
 * SetupPage builds one row per entry, wiring each row's taps back to this script. Init sets the
 * alliance id and page, Setup sets the started flag, and OnEnable starts CoSetup, which reports to
 * the app script when done. Disabling clears m_bSetupped so the next enable reloads.
 */
using System;
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceBBSJoinManage_TopBBSScript : AllianceSceneBaseScript
{
	public ShopNetAccessScript m_NetAccess = null;
    public UIScrollList m_ScrollList = null;
    public ArrowSliderScript m_ArrowSlider = null;
    public GameObject m_BBSListItem = null;

	protected bool m_bStarted = false;
	/// <summary>
	/// Pages are 1-based and come from the server response, and EnsurePage keeps the local value
	/// within 1..m_PageMax.
	/// </summary>
	protected int m_PageCurrent = 0;
	protected int m_PageMax = 0;
	public SpriteText m_PageText = null;
	public bool m_bSetupped = false;
	public AllianceBBS_TopAppScript m_AppScript = null;

	/// <summary>
	/// WaitPrefetch replaces this with the prefetch's request object, so it is not always the
	/// instance created here.
	/// </summary>
	protected AllianceBBSJoinManage.CNetBBSJoinManageRequest m_BBSRequest
		= new AllianceBBSJoinManage.CNetBBSJoinManageRequest();
	protected AllianceJoinBBS_BbsJoinRelease.CNetBBSJoinReleaseRequest m_TerminateBBSSharing
		= new AllianceJoinBBS_BbsJoinRelease.CNetBBSJoinReleaseRequest();

	protected int m_alliance_id = -1;

	public void Start()
	{
		m_bStarted = true;
	}

	public void Init( int alliance_id, int page )
	{
		m_alliance_id = alliance_id;
		m_PageCurrent = page;
		m_BBSRequest.Init( alliance_id, page );
	}

	public void SetupPage()
	{
		// Before any response has arrived nothing is cleared, so earlier rows stay.
		if ( m_BBSRequest.ResponseData == null ) return;

        m_ScrollList.ClearList( true );
		// An empty page clears the list but leaves the slider and page text as they were.
		if ( m_BBSRequest.ResponseData.data.join_lists.Length <= 0 ) return;

		int len = m_BBSRequest.ResponseData.data.join_lists.Length;
       	for ( int idx=0;idx < len;idx++ )
		{
        	SIM_AllianceJoinBbs_BbsJoinManage.Join_List listitem = m_BBSRequest.ResponseData.data.join_lists[idx];

			GameObject kListItem = Instantiate( m_BBSListItem ) as GameObject;
			// Rows added before a failed instantiation remain in the list.
			if ( kListItem == null ) return;
			kListItem.SetActive( true );
			AllianceBBSJoinManage_TopBBSItemScript kItemScript
				= kListItem.GetComponentInChildren<AllianceBBSJoinManage_TopBBSItemScript>();
			kItemScript.Init( listitem
				, new AllianceBBSJoinManage_TopBBSItemScript.dlgtTapped( ItemTapped )
				, new AllianceBBSJoinManage_TopBBSItemScript.dlgtTapped_alliance( TapAlliance )
				, new AllianceBBSJoinManage_TopBBSItemScript.dlgtTapped_terminate( TapTerminateSharing )
				, m_alliance_id
			);
			m_ScrollList.AddItem( kListItem );
        }

       	m_ArrowSlider.AdjustSlider();
		// For example, page 2 of 5 shows "2/5".
		m_PageText.Text = string.Format( "{0}/{1}", m_PageCurrent, m_PageMax );
	}

	private IEnumerator WaitPrefetch()
	{
		while ( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY ) yield return null;

		// Takes over the prefetched request object, whose ResponseData CoAccess reads next.
		m_BBSRequest = CAllianceBBS_TOPPrefetch.s_Result_join_manage;

		// The prefetch state is reset only after its result has been taken.
		CommonPrefetch.Reset();
		yield break;
	}

	private IEnumerator CoAccess()
	{
		// Any mode other than IDLE makes this wait for the prefetch instead of sending a new
		// request.
		if( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.IDLE )
		{
			// Re-initialized with the current page, so a page changed by a paging tap is the one
			// fetched.
			m_BBSRequest.Init( m_alliance_id, m_PageCurrent );
			yield return StartCoroutine( m_NetAccess.Access( m_BBSRequest ) );
		}
		else
		{
			yield return StartCoroutine( WaitPrefetch() );
		}
		// On error the old rows stay, m_bSetupped stays false, and CoSetup still calls DoneSetup.
		if ( m_BBSRequest.IsError() ) yield break;

		// The server's page values replace the requested ones before SetupPage prints them.
		m_PageCurrent = m_BBSRequest.ResponseData.data.page_current;
		m_PageMax = m_BBSRequest.ResponseData.data.page_max;

		SetupPage();
		m_bSetupped = true;

        yield break;
	}

	private IEnumerator CoSetup()
	{
		yield return StartCoroutine( CoAccess() );

		// Runs whether or not the access succeeded, so the app script's wait for DoneSetup ends
		// either way.
		if ( m_AppScript )
		{
			m_AppScript.DoneSetup();
		}
		yield break;
	}

	public void Setup()
	{
		m_bStarted = true;
	}

	void OnEnable()
	{
		// Setup only sets the flag, and loading starts here when the panel is enabled.
		if ( m_bStarted && m_bSetupped == false )
		{
			StartCoroutine( CoSetup() );
		}
	}

	void OnDisable()
	{
		// Makes the next enable load the list again.
		m_bSetupped = false;
	}

	private void ItemTapped( SIM_AllianceJoinBbs_BbsJoinManage.Join_List listitem )
	{
	}

	private void TapAlliance( int alliance_id )
	{
		// Stores the tapped alliance together with the label "AllianceBBS_Top" before switching to
		// the "AllianceBoot" scene.
		AppGlobal.SetAllianceID(alliance_id,"AllianceBBS_Top");
		NextScene( "AllianceBoot");
	}

	/// <summary>
	/// Opens a confirmation window naming the partner alliance and waits until its status leaves
	/// INIT. Only on OK does it send the release request, and on success it reloads from page 1.
	/// </summary>
	private IEnumerator CoTerminateSharing( int alliance_id, int join_alliance_id, string join_alliance_name )
	{
		GameObject prefabWindow = ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/Window_ConfirmationJoinRelease") as GameObject;
		GameObject instance = Instantiate( prefabWindow ) as GameObject;
		if( instance == null ) yield break;

		string message = MLTable.GetString( 619 );
		// The localized text's "[USER_01]" placeholder is replaced with the partner alliance's
		// name.
		message = message.Replace("[USER_01]",join_alliance_name);

		CommonTextGroup instance_text = instance.transform.FindChild("Text").GetComponent<CommonTextGroup>();
		instance_text.Text = message;

		SceneManager.AppendSceneRoot( instance );

		AllianceWindowBaseScript script = instance.GetComponentInChildren<AllianceWindowBaseScript>();
		while( script.Status == AllianceWindowBaseScript.STATUS.INIT ) yield return null;

		AllianceWindowBaseScript.STATUS ret = script.Status;

		// The window is destroyed whatever the answer, before any request is sent.
		Destroy (instance);

		if ( ret != AllianceWindowBaseScript.STATUS.OK ) yield break;

		m_TerminateBBSSharing.Init( alliance_id, join_alliance_id);
		yield return StartCoroutine( m_NetAccess.Access( m_TerminateBBSSharing ) );
		if ( m_TerminateBBSSharing.IsError() ) yield break;

		// TapFirst sets page 1 and fetches again from the server.
		TapFirst();
		yield break;
	}

	private void TapTerminateSharing( int alliance_id, int join_alliance_id, string join_alliance_name )
	{
		StartCoroutine( CoTerminateSharing( alliance_id, join_alliance_id, join_alliance_name ) );
	}

	private void EnsurePage()
	{
		// Min first, then Max: page 6 with m_PageMax 5 becomes 5, and with m_PageMax 0 any page
		// becomes 0 and then 1.
		m_PageCurrent = Math.Min( m_PageMax, m_PageCurrent );
		m_PageCurrent = Math.Max( 1, m_PageCurrent );
	}
	private void TapNext()
	{
		// The page number changes first, and the rows change only when CoAccess finishes.
		m_PageCurrent+=1;
		EnsurePage();
		StartCoroutine( CoAccess() );
	}
	private void TapBefore()
	{
		m_PageCurrent-=1;
		EnsurePage();
		StartCoroutine( CoAccess() );
	}
	private void TapLast()
	{
		m_PageCurrent = m_PageMax;
		EnsurePage();
		StartCoroutine( CoAccess() );
	}
	private void TapFirst()
	{
		m_PageCurrent = 1;
		EnsurePage();
		StartCoroutine( CoAccess() );
	}
}
