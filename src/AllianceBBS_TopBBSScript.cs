/*
 * Shows the alliance board's thread list, paged locally. One request loads every thread, and
 * SetupPage shows ten at a time starting at m_Index. CoSetup takes its data from the network or
 * from a running prefetch, derives the page count, builds the current page and calls DoneSetup on
 * the app script, even after an error. Opening a thread stores its id in AppGlobal, and the next
 * SetupPage uses that id to return to the page holding the thread. The paging taps only move
 * m_Index and rebuild the rows, with no new request.
 */
using System;
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceBBS_TopBBSScript : AllianceSceneBaseScript
{
	public ShopNetAccessScript m_NetAccess = null;
    public UIScrollList m_ScrollList = null;
    public ArrowSliderScript m_ArrowSlider = null;
    public GameObject m_BBSThreadItem = null;
    public GameObject m_Btn_New = null;
	public GameObject m_Btn_BBSShareManage = null;

	protected bool m_bStarted = false;
	/// <summary>
	/// Index of the first thread shown, always a multiple of NumPageItem.
	/// </summary>
	protected int m_Index = 0;
	protected int m_NumPage = 0;
	private const int NumPageItem = 10;

	public SpriteText m_PageText = null;
	public bool m_bSetupped = false;
	public AllianceBBS_TopAppScript m_AppScript = null;

	protected AllianceBBS.CNetBBSRequest m_BBSRequest = new AllianceBBS.CNetBBSRequest();

	public void Start()
	{
		m_bStarted = true;
	}

	/// <summary>
	/// Hides the share-manage button and, when New sits above it, moves both buttons. With a gap of
	/// 40, py becomes 59 and padding 57, so share-manage rises by 116 and New drops by 2. After
	/// that the gap is negative, so later calls move nothing.
	/// </summary>
	private void UpdateShareManageButton()
	{
		if( m_Btn_BBSShareManage != null )
		{
			m_Btn_BBSShareManage.SetActive(false);
			float py = m_Btn_New.transform.localPosition.y - m_Btn_BBSShareManage.transform.localPosition.y;
			float padding = 19.0f;
			if( py > 0.0f )
			{
				py = py + padding;
				padding = padding * 3f;

				m_Btn_BBSShareManage.transform.localPosition = new Vector3(
					m_Btn_BBSShareManage.transform.localPosition.x,
					m_Btn_BBSShareManage.transform.localPosition.y + py + padding,
					m_Btn_BBSShareManage.transform.localPosition.z);
				m_Btn_New.transform.localPosition = new Vector3(
					m_Btn_New.transform.localPosition.x,
					m_Btn_New.transform.localPosition.y - py + padding,
					m_Btn_New.transform.localPosition.z);
			}
		}
	}

	public void SetupPage()
	{
		// With no data or no threads, no rows are built and the page text is left unchanged.
		if ( m_BBSRequest.ResponseData == null || m_BBSRequest.ResponseData.data.threads.Length <= 0 )
			return;

		// Restore m_Index
		int uidx = AppGlobal.GetBBSUniqueID (AppGlobal.BBSTransition.AllianceBBS);
		// A thread id stored by ItemTapped moves m_Index to the start of that thread's page. A
		// thread at position 23 gives page 2 and index 20, and an id that is not found gives 0.
		// The stored id is then set to -1 so it applies only once.
		if (uidx >= 0) {
			m_Index = 0;
			foreach (SIM_AllianceBbs.Thread thread in m_BBSRequest.ResponseData.data.threads) {
				if (uidx == thread.thread_id)
					break;
				m_Index++;
			}
			if (m_Index < m_BBSRequest.ResponseData.data.threads.Length) {
				int page_no = m_Index / NumPageItem;
				m_Index = page_no * NumPageItem;
			} else {
				m_Index = 0;
			}
			AppGlobal.SetBBSUniqueID (AppGlobal.BBSTransition.AllianceBBS, -1);
		}
       	int bgn = m_Index;
       	int end = bgn + NumPageItem;
		// With 23 threads, the page starting at 20 shows indices 20 to 22.
		end = Math.Min( m_BBSRequest.ResponseData.data.threads.Length, end );

        m_ScrollList.ClearList( true );
		for( int i=bgn;i < end;i++ )
		{
         	SIM_AllianceBbs.Thread thread = m_BBSRequest.ResponseData.data.threads[i];

			GameObject kListItem = Instantiate( m_BBSThreadItem ) as GameObject;
			if ( kListItem == null ) return;
			kListItem.SetActive( true );
			AllianceBBS_TopBBSItemScript kItemScript = kListItem.GetComponentInChildren<AllianceBBS_TopBBSItemScript>();
			kItemScript.Init( thread,new AllianceBBS_TopBBSItemScript.dlgtTapped( ItemTapped ) );

			m_ScrollList.AddItem( kListItem );
        }

       	m_ArrowSlider.AdjustSlider();
		// Pages shown are 1-based, so index 20 displays page 3.
		int ipage = m_Index / NumPageItem + 1;
		m_PageText.Text = string.Format( "{0}/{1}", ipage, m_NumPage );
	}

	private IEnumerator WaitPrefetch()
	{
		while ( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY ) yield return null;

		m_BBSRequest = CAllianceBBS_TOPPrefetch.s_Result;

		CommonPrefetch.Reset();
		yield break;
	}

	private IEnumerator CoSetup()
	{
		if( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.IDLE )
		{
			yield return StartCoroutine( m_NetAccess.Access( m_BBSRequest ) );
		}
		else
		{
			yield return StartCoroutine( WaitPrefetch() );
		}

		if ( m_BBSRequest.IsError() )
		{
			// DoneSetup is still called on error, while m_bSetupped stays false.
			if ( m_AppScript )
			{
				m_AppScript.DoneSetup();
			}
			yield break;
		}

		// Ceiling division: 23 threads give 22/10+1 = 3. With 0 threads, -1/10 truncates to 0,
		// giving 1, and Max also keeps the count at least 1.
		m_NumPage = (m_BBSRequest.ResponseData.data.threads.Length - 1)/NumPageItem + 1;
		m_NumPage = Math.Max( 1, m_NumPage );

		SetupPage();
		m_bSetupped = true;

		if ( m_AppScript )
		{
			m_AppScript.DoneSetup();
		}

		yield break;
	}

	/// <summary>
	/// Unlike OnEnable, Setup starts loading at once whenever the list is not yet set up.
	/// </summary>
	public void Setup()
	{
		UpdateShareManageButton();
		m_bStarted = true;
		if ( m_bSetupped == false )
			StartCoroutine( CoSetup() );
	}

	void OnEnable()
	{
		UpdateShareManageButton();
		if ( m_bStarted && m_bSetupped == false )
		{
			StartCoroutine( CoSetup() );
		}
	}

	void OnDisable()
	{
		// Makes the next enable fetch and rebuild the list.
		m_bSetupped = false;
	}

	private void ItemTapped( SIM_AllianceBbs.Thread thread )
	{
		// The thread goes to the content scene through a static field, and its id is kept so that
		// coming back restores its page.
		AllianceBBSContextScript.s_Thread = thread;
		AppGlobal.SetBBSUniqueID( AppGlobal.BBSTransition.AllianceBBS, thread.thread_id );

		NextScene( "AllianceBBS_Content" );
	}

	private int LastPageIndex()
	{
		// Start index of the final page, so 3 pages give 20, and 0 pages clamp to 0.
		int i = (m_NumPage-1)*NumPageItem;
		i = Math.Max( i, 0 );
		return i;
	}

	private void EnsureIndex()
	{
		// Keeps m_Index within 0..LastPageIndex(), so Next on the final page stays put.
		m_Index = Math.Min( LastPageIndex(), m_Index );
		m_Index = Math.Max( 0, m_Index );
	}

	private void TapNext()
	{
		m_Index += NumPageItem;
		EnsureIndex();
		SetupPage();
	}
	private void TapBefore()
	{
		m_Index -= NumPageItem;
		EnsureIndex();
		SetupPage();
	}
	private void TapLast()
	{
		m_Index = LastPageIndex();
		EnsureIndex();
		SetupPage();
	}
	private void TapFirst()
	{
		m_Index = 0;
		EnsureIndex();
		SetupPage();
	}
}
