/*
 * Lists world-board threads ten per page, using a CNetWorldBBSRequest taken from a finished
 * prefetch or from a direct access. SetupPage rebuilds the scroll list from m_Index and can first
 * jump to the page of a thread id stored in AppGlobal. The Tap handlers move m_Index by whole
 * pages. Tapping a row saves the thread in AllianceWorldBBSContextScript and its id in AppGlobal,
 * then changes scene. OnDisable clears m_bSetupped, so each re-enable fetches again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AllianceWorldBBS_TopBBSScript : AllianceSceneBaseScript 
{
    const int NumPageItem = 10;

	public ShopNetAccessScript    m_NetAccess;
    public UIScrollList           m_ScrollList;
    public ArrowSliderScript      m_ArrowSlider;
    public GameObject             m_BBSThreadItem;
	public GameObject			  m_Btn_New;
	public GameObject			  m_Btn_BBSShareManage;
	
    protected bool                m_bStarted;
    protected int                 m_Index;        // スレッドリスト最初に表示する添字
    protected int                 m_NumPage;      // スレッドの総ページ数

	public  SpriteText			  m_PageText;

    public bool                   m_bSetupped;
    protected AllianceWorldBBS.CNetWorldBBSRequest m_BBSRequest  = new AllianceWorldBBS.CNetWorldBBSRequest();
	public AllianceBBS_TopAppScript m_AppScript = null;


    public void Start()
    {
        m_bStarted = true;
    }

	/// <summary>
	/// When the share button exists, it is hidden, and the buttons are moved only if the new-thread
	/// button sits above it. Example: New y is 0 and share y is -40. Then diff 40 becomes 59 and
	/// sub becomes 57, so share moves to 76 and New to -2. A second call sees diff -78 and moves
	/// nothing.
	/// </summary>
	void UpdateShareManageButton()
	{
		if( m_Btn_BBSShareManage != null )
		{
			m_Btn_BBSShareManage.SetActive(false);

			float diff_pos = m_Btn_New.transform.localPosition.y - m_Btn_BBSShareManage.transform.localPosition.y;
			float sub_pos = 19.0f;

			//同じであっても無視してくれることを前提
			if( diff_pos > 0 )
			{
				diff_pos += sub_pos;
				sub_pos *= 3.0f;
				m_Btn_BBSShareManage.transform.localPosition = new Vector3( m_Btn_BBSShareManage.transform.localPosition.x,
																			m_Btn_BBSShareManage.transform.localPosition.y + diff_pos + sub_pos,
																			m_Btn_BBSShareManage.transform.localPosition.z );
				m_Btn_New.transform.localPosition            = new Vector3( m_Btn_New.transform.localPosition.x,
																			m_Btn_New.transform.localPosition.y - diff_pos + sub_pos,
																			m_Btn_New.transform.localPosition.z );
			}
		}
	}

    public void SetupPage()
    {
        if( m_BBSRequest.ResponseData == null ) {
            return;
        }

        int num_threads = m_BBSRequest.ResponseData.data.threads.Length;
        if( num_threads <= 0 ) {
            return;
        }

        // 所定のスレッドIDが指定されていれば、そのページへ飛びます
        int thread_id   = AppGlobal.GetBBSUniqueID( AppGlobal.BBSTransition.WorldBBS );
        // Only a non-negative id stored under the WorldBBS key triggers the jump. A thread that is
        // not found leaves m_Index at the array length, which the branch below turns into 0.
        if( thread_id >= 0 )
        {
            // スレッドIDを元に、スレッド配列の添字を探す
            m_Index         = 0;
            foreach( SIM_AllianceWorldBbs.Thread t in m_BBSRequest.ResponseData.data.threads ) {
                if( thread_id == t.thread_id ) {
                    break;
                }
                m_Index ++;
            }
            
            // あったの？
            if( m_Index < m_BBSRequest.ResponseData.data.threads.Length ) {
                // Rounds down to the page start: index 14 gives m_Index 10 and a label of 2/N.
                int page_no = ( m_Index / NumPageItem );
                m_Index     = page_no * NumPageItem;
            } else {
                m_Index     = 0;
            }
            
            // 指定ページへ飛んだので、初期化
            AppGlobal.SetBBSUniqueID( AppGlobal.BBSTransition.WorldBBS, -1 );
        }

        // 最後のページを計算します
        int beg_index   = m_Index;
        int end_index   = beg_index + NumPageItem;
        end_index       = Math.Min( m_BBSRequest.ResponseData.data.threads.Length, end_index );

        // スレッドを全部追加します
        m_ScrollList.ClearList( true );
        for( int i = beg_index; i < end_index; i ++ ) {
            global::SIM_AllianceWorldBbs.Thread thread = m_BBSRequest.ResponseData.data.threads[ i ];
            var obj = Instantiate( m_BBSThreadItem ) as GameObject;
            if( obj == null ) {
                // これはチェックは済んでいるはずだけど…
                return;
            }
            obj.SetActive( true );
            var item    = obj.GetComponentInChildren< AllianceWorldBBS_TopBBSItemScript >();
            item.Init( thread, ItemTapped );

            m_ScrollList.AddItem( obj );
        }
        m_ArrowSlider.AdjustSlider();

        // 表示ページを計算して表示
        int show_page   = m_Index / NumPageItem + 1;
        m_PageText.Text = string.Format( "{0}/{1}", show_page, m_NumPage );
    }


    /// <summary>
    /// Waits frame by frame while the prefetch is BUSY, then takes the world result from
    /// CAllianceBBS_TOPPrefetch and resets CommonPrefetch.
    /// </summary>
    IEnumerator WaitPrefetch()
    {
        while( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY ) {
            yield return null;
        }

        m_BBSRequest          = CAllianceBBS_TOPPrefetch.s_Result_world;

        CommonPrefetch.Reset();
    }

	// ユーザーデータを取得（インターバル中にプレフェッチ準備する）
	IEnumerator CoSetup()
	{
		if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE )
		{
			yield return StartCoroutine( WaitPrefetch() );
		}
		else
		{
			yield return StartCoroutine( m_NetAccess.Access( m_BBSRequest ) );
		}
		
		// On error, DoneSetup still runs and m_bSetupped stays false, so the next Setup or
		// OnEnable retries CoSetup.
		if( m_BBSRequest.IsError() ) {
            // 通信エラーです
			if( m_AppScript != null )
			{
				m_AppScript.DoneSetup();
			}
            yield break;
        }

        // ページ数の確定
        // スレッドは0件でも１で処理してます
        m_NumPage       = ( m_BBSRequest.ResponseData.data.threads.Length - 1 ) / NumPageItem + 1;
        // Truncating division already keeps the count at least 1: 0 threads give 1, 10 give 1 and
        // 11 give 2.
        m_NumPage       = Math.Max( 1, m_NumPage );  // ０ページでも１ページ目は表示する
        
        // ページの作成（スレッドの一覧表示）
        SetupPage();

        m_bSetupped     = true;

		if( m_AppScript != null )
		{
        	m_AppScript.DoneSetup();
		}
    }

    public void Setup()
    {
        UpdateShareManageButton();

        m_bStarted = true;
        if( ! m_bSetupped ) {
            StartCoroutine( CoSetup() );
        }
    }

    // 前画面に戻ってくると OnEnable で設定が戻る
    void OnEnable()
    {
        UpdateShareManageButton();

        // m_bStarted is false on the first OnEnable, which Unity runs before Start, so a fetch
        // here happens only after Setup or on a later re-enable.
        if( m_bStarted ) {
            if( ! m_bSetupped ) {
                StartCoroutine( CoSetup() );
            }
        }
    }
    void OnDisable()
    {
        m_bSetupped     = false;
    }

    //
    //  コールバック
    //
    void ItemTapped( SIM_AllianceWorldBbs.Thread thread )
    {
        AllianceWorldBBSContextScript.s_Thread  = thread;
        // Recorded so that, on return to this list, SetupPage opens the page that contains this
        // thread.
        AppGlobal.SetBBSUniqueID( AppGlobal.BBSTransition.WorldBBS, thread.thread_id );
        NextScene( "AllianceBBS_Content" );
    }
    int LastPageIndex() {
        int end = ( m_NumPage - 1 ) * NumPageItem;
        end     = Math.Max( end, 0 );
        return end;
    }
    /// <summary>
    /// Keeps m_Index between 0 and the last page start. With 2 pages, TapNext from 10 is held at
    /// 10.
    /// </summary>
    void EnsureIndex() {
        m_Index = Math.Min( LastPageIndex(), m_Index );
        m_Index = Math.Max( 0, m_Index );
    }
    void TapNext() {
        m_Index += NumPageItem;
        EnsureIndex();
        SetupPage();
    }
    void TapBefore() {
        m_Index -= NumPageItem;
        EnsureIndex();
        SetupPage();
    }
    void TapLast() {
        m_Index = LastPageIndex();
        EnsureIndex();
        SetupPage();
    }
    void TapFirst() {
        m_Index = 0;
        EnsureIndex();
        SetupPage();
    }
}
