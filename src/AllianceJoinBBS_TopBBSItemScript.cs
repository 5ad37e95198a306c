/*
 * Shows the join board's threads ten per page. AllianceJoinBBS_TopBBSScript takes a
 * CNetJoinBBSRequest either from a finished prefetch or from its own network access, and derives
 * the page count from it. SetupPage then builds one AllianceJoinBBS_TopBBSItemScript row per
 * thread on the current page, and the Tap handlers move m_Index by whole pages and rebuild the
 * list. Tapping a row saves the thread in AllianceJoinBBSContextScript and its id in AppGlobal
 * before changing scene. OnDisable clears m_bSetupped, so each re-enable fetches the data again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


[AddComponentMenu("")]
public class AllianceJoinBBS_TopBBSItemScript : MonoBehaviour
{
    public SystemText_Active2Script    m_Title;
    public SpriteText                  m_NumRes;
    public SpriteText                  m_Days;
    public SystemText_Active2Script    m_PlayerName;
    public SystemText_Active2Script    m_AllianceName;
    public global::SIM_AllianceJoinBbs.Thread m_SimData;
    public dlgtTapped                  m_dlgtTapped;

    public delegate void dlgtTapped( global::SIM_AllianceJoinBbs.Thread thread );

    private string TransTimestamp( long time ) {
    	return BundleInfo.GetSystemDateTime0( time, BundleInfo.DateStyle.MEDIUM );
    }

    public void Init( global::SIM_AllianceJoinBbs.Thread thread, dlgtTapped tapped )
    {
        m_SimData       = thread;
        m_dlgtTapped    = tapped;

        // スレッド名
        m_Title.Text    = thread.subject;

        // レス数
        m_NumRes.Text   = MLTable.GetString( 1786 ) + " " + thread.response_count;

        // 更新日
        m_Days.Text     = TransTimestamp( thread.update_tm );

        // プレイヤー名
        m_PlayerName.Text = thread.update_user_name;
		// 同盟名
		if (thread.alliance_enable_flg == 1)
		{
			// Only a flag value of exactly 1 shows the alliance name; every other value takes the
			// "-" branch.
			m_AllianceName.Text = thread.alliance_name;
		}
		else
		{
			m_AllianceName.Text = "-";
		}
	}

    //
    //  コールバック
    //
    public void Tapped() 
    {
        if( m_dlgtTapped != null ) {
            m_dlgtTapped.Invoke( m_SimData );
        }
    }
	public void TappedAllianceIcon()
	{
		// Climbs exactly seven parents, then looks for Root and Application under that ancestor.
		// If the row is nested at another depth, a parent or FindChild result is null and this
		// line throws.
		AllianceBBS_TopAppScript appScript = gameObject.transform.parent.parent.parent.parent.parent.parent.parent.FindChild("Root").FindChild("Application").GetComponent< AllianceBBS_TopAppScript >();

		appScript.CallSharingListWindow( m_SimData.thread_id );
	}
}


[AddComponentMenu("")]
public class AllianceJoinBBS_TopBBSScript : AllianceSceneBaseScript 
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
    protected AllianceJoinBBS.CNetJoinBBSRequest m_BBSRequest  = new AllianceJoinBBS.CNetJoinBBSRequest();
	public AllianceBBS_TopAppScript m_AppScript = null;


    public void Start()
    {
        m_bStarted = true;
    }

	/// <summary>
	/// With is_reset, the button is hidden without reading the response, which lets Setup and
	/// OnEnable call this before data arrives. Otherwise the button is shown only when is_leader is
	/// 1 and GetBBSJoinManageMode(false) is false.
	/// </summary>
	void UpdateShareManageButton( bool is_reset = false )
	{ 
		if( is_reset && m_Btn_BBSShareManage != null )
		{
			m_Btn_BBSShareManage.SetActive(false);
			
			UpdateShareManageButtonPos();
			
			return;
		}
		
		if( m_BBSRequest.ResponseData.data.is_leader == 1 && AppGlobal.GetBBSJoinManageMode(false) == false )
		{
			m_Btn_BBSShareManage.SetActive(true);
		}
		else
		{
			m_Btn_BBSShareManage.SetActive(false);
		}
		
		UpdateShareManageButtonPos();
	}

	/// <summary>
	/// Both buttons move only when is_eq holds, meaning the share button sits above the new-thread
	/// button while shown, or not above it while hidden. Example: New y is 0 and share y is 40,
	/// with share shown. Then diff is -40 and is_eq is true; diff becomes -21 and sub becomes -57,
	/// so share moves to -38 and New to -36. A second call while share is still shown gives diff 2
	/// and is_eq false, so nothing moves. Hiding share restores the positions 40 and 0.
	/// </summary>
	void UpdateShareManageButtonPos()
	{
		float diff_pos = m_Btn_New.transform.localPosition.y - m_Btn_BBSShareManage.transform.localPosition.y;
		float sub_pos  = 19.0f;
		
		// 同じかどうか
		bool is_eq     = ( ( diff_pos < 0.0f ) == m_Btn_BBSShareManage.activeSelf );
		
		// 隙間作る
		diff_pos      += sub_pos;
		
		// 配置調整
		sub_pos        = diff_pos > 0 ? sub_pos * 3.0f : sub_pos * -3.0f;
		
		if( is_eq )
		{
			m_Btn_BBSShareManage.transform.localPosition = new Vector3( m_Btn_BBSShareManage.transform.localPosition.x,
																		m_Btn_BBSShareManage.transform.localPosition.y + diff_pos + sub_pos,
																		m_Btn_BBSShareManage.transform.localPosition.z );
			
			m_Btn_New.transform.localPosition            = new Vector3( m_Btn_New.transform.localPosition.x,
																		m_Btn_New.transform.localPosition.y - diff_pos + sub_pos,
																		m_Btn_New.transform.localPosition.z );
		}
	}

    public void SetupPage()
    {
        if( m_BBSRequest.ResponseData == null ) {
            return;
        }

		UpdateShareManageButton();

        int num_threads = m_BBSRequest.ResponseData.data.threads.Length;
        // With zero threads the method returns after the button update, leaving the previous list
        // and page label as they were.
        if( num_threads <= 0 ) {
            return;
        }

        // 所定のスレッドIDが指定されていれば、そのページへ飛びます
        int thread_id   = AppGlobal.GetBBSUniqueID( AppGlobal.BBSTransition.AllianceJoinBBS );
        // A stored id below 0 means no jump. Otherwise the id is searched linearly, and m_Index
        // ends equal to the array length when no thread matches.
        if( thread_id >= 0 )
        {
            // スレッドIDを元に、スレッド配列の添字を探す
            m_Index         = 0;
            foreach( SIM_AllianceJoinBbs.Thread t in m_BBSRequest.ResponseData.data.threads ) {
                if( thread_id == t.thread_id ) {
                    break;
                }
                m_Index ++;
            }
            
            // あったの？
            if( m_Index < m_BBSRequest.ResponseData.data.threads.Length ) {
                // Rounds the found index down to its page start. Index 23 gives page 2 and m_Index
                // 20, so threads 20 to 29 are listed and the label reads 3/N.
                int page_no = ( m_Index / NumPageItem );
                m_Index     = page_no * NumPageItem;
            } else {
                m_Index     = 0;
            }
            
            // 指定ページへ飛んだので、初期化
            AppGlobal.SetBBSUniqueID( AppGlobal.BBSTransition.AllianceJoinBBS, -1 );
        }

        // 最後のページを計算します
        int beg_index   = m_Index;
        int end_index   = beg_index + NumPageItem;
        end_index       = Math.Min( m_BBSRequest.ResponseData.data.threads.Length, end_index );

        // スレッドを全部追加します
        m_ScrollList.ClearList( true );
        for( int i = beg_index; i < end_index; i ++ ) {
            global::SIM_AllianceJoinBbs.Thread thread = m_BBSRequest.ResponseData.data.threads[ i ];
            var obj = Instantiate( m_BBSThreadItem ) as GameObject;
            // Returning here leaves the list only partly filled and skips the slider and
            // page-label updates.
            if( obj == null ) {
                // これはチェックは済んでいるはずだけど…
                return;
            }
            obj.SetActive( true );
            var item    = obj.GetComponentInChildren< AllianceJoinBBS_TopBBSItemScript >();
            item.Init( thread, ItemTapped );

            m_ScrollList.AddItem( obj );
        }
        m_ArrowSlider.AdjustSlider();

        // 表示ページを計算して表示
        int show_page   = m_Index / NumPageItem + 1;
        m_PageText.Text = string.Format( "{0}/{1}", show_page, m_NumPage );
    }


    /// <summary>
    /// Yields once per frame while the prefetch is BUSY, then adopts
    /// CAllianceBBS_TOPPrefetch.s_Result_join as this screen's request, so SetupPage reads the
    /// prefetched response, and finally resets CommonPrefetch.
    /// </summary>
    IEnumerator WaitPrefetch()
    {
        while( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY ) {
            yield return null;
        }

        m_BBSRequest          = CAllianceBBS_TOPPrefetch.s_Result_join;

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

        // DoneSetup runs on error as well as on success. Because m_bSetupped stays false, the next
        // Setup or OnEnable tries again.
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
        // The division above truncates toward zero: 0 threads give (-1)/10 + 1 = 1, 10 threads
        // give 1, 11 give 2 and 25 give 3.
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
        UpdateShareManageButton( true );

        m_bStarted = true;
        if( ! m_bSetupped ) {
            StartCoroutine( CoSetup() );
        }
    }

    // 前画面に戻ってくると OnEnable で設定が戻る
    void OnEnable()
    {
        UpdateShareManageButton( true );

        // On first activation Unity calls OnEnable before Start, so unless Setup already ran,
        // m_bStarted is false and nothing is fetched here.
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
    void ItemTapped( SIM_AllianceJoinBbs.Thread thread )
    {
        // The id saved here is the one SetupPage looks up on return, so the list reopens on this
        // thread's page.
        AllianceJoinBBSContextScript.s_Thread   = thread;
        AppGlobal.SetBBSUniqueID( AppGlobal.BBSTransition.AllianceJoinBBS, thread.thread_id );
        NextScene( "AllianceBBS_Content" );
    }
    int LastPageIndex() {
        // Start index of the last page: 3 pages give 20. Max keeps the result at 0 while m_NumPage
        // is still 0 before any setup.
        int end = ( m_NumPage - 1 ) * NumPageItem;
        end     = Math.Max( end, 0 );
        return end;
    }
    void EnsureIndex() {
        // Clamps m_Index into the range 0 to LastPageIndex(). With 3 pages, TapNext from 20 tries
        // 30 and is pulled back to 20; TapBefore from 0 tries -10 and stays at 0.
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
