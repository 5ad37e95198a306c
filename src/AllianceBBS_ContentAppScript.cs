/*
 * Shows one bulletin-board thread page by page as a scroll list of message items, for three board
 * kinds chosen each time by AppGlobal.GetBBSTransition(false): join, world, or the default.
 * CoStart sets up the delete and join-list buttons, then NetAccess(1) loads page 1 and passes the
 * response to the matching Init overload. NetAccess either takes a prefetched result through
 * WaitPrefetch or sends a request with the thread id from that kind's context script. Paging taps
 * go through LoadPage, which clamps against the last response, so that kind's request field must
 * already hold one. Item taps open profile, alliance, map, detail or delete flows, and deletes run
 * a confirmation window before any server request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[AddComponentMenu("")]

public class AllianceBBS_ContentAppScript : AllianceAppBaseScript
{
	/// <summary>
	/// Thread id of the last page shown for each board kind, set by the matching Init overload.
	/// TapJoinList and the detail windows read these, and they stay 0 until a response arrives.
	/// </summary>
	protected int				          m_ThreadID			  = 0;
	protected int				          m_ThreadID_join	= 0;
	protected int				          m_ThreadID_world= 0;
	/// <summary>
	/// One request object per board kind and per action, each keeping its last response. LoadPage
	/// and the paging taps read page_current and page_max from these, and WaitPrefetch can swap a
	/// thread request for the prefetched one.
	/// </summary>
	protected AllianceBBS.CNetBBSThreadRequest			              m_ThreadRequest			    = new AllianceBBS.CNetBBSThreadRequest();
	protected AllianceBBS.CNetBBSDeleteThreadRequest	          m_DeleteThreadRequest		= new AllianceBBS.CNetBBSDeleteThreadRequest();
	protected AllianceBBS.CNetBBSDeleteMessageRequest	          m_DeleteMessageRequest	= new AllianceBBS.CNetBBSDeleteMessageRequest();
	protected AllianceJoinBBS.CNetBBSThreadRequest		        m_ThreadRequest_join		= new AllianceJoinBBS.CNetBBSThreadRequest();
	protected AllianceJoinBBS.CNetBBSDeleteThreadRequest        m_DeleteThreadRequest_join  = new AllianceJoinBBS.CNetBBSDeleteThreadRequest();
	protected AllianceJoinBBS.CNetBBSDeleteMessageRequest       m_DeleteMessageRequest_join = new AllianceJoinBBS.CNetBBSDeleteMessageRequest();
	protected AllianceWorldBBS.CNetBBSThreadRequest		      m_ThreadRequest_world = new AllianceWorldBBS.CNetBBSThreadRequest();
	protected AllianceWorldBBS.CNetBBSDeleteThreadRequest     m_DeleteThreadRequest_world = new AllianceWorldBBS.CNetBBSDeleteThreadRequest();
	protected AllianceWorldBBS.CNetBBSDeleteMessageRequest    m_DeleteMessageRequest_world = new AllianceWorldBBS.CNetBBSDeleteMessageRequest();	
	/// <summary>
	/// Request for the sharing-list data; CallSharingListWindow reuses this one object for every
	/// call, and CreateSharingListWindow reads its response.
	/// </summary>
	protected AllianceBBSSharingList.CNetAllianceBBSSharingListRequest	m_NetSharingListRequest = new AllianceBBSSharingList.CNetAllianceBBSSharingListRequest();	
	
	public SystemText_Active2Script	m_Title				= null;

	public SpriteText				m_Restriction		= null;
	public SpriteText				m_PageNum			= null;
	
	public UIButton					m_BtnDelete			= null;
	public UIButton					m_BtnJoinList		= null;

	public UIScrollList				m_ScrollList		= null;
	public ArrowSliderScript		m_ArrowSlider		= null;
	/// <summary>
	/// Item prefabs cloned once per message: the alliance variant is used only for join-board
	/// threads, the other for normal and world threads.
	/// </summary>
	public GameObject				m_BBSMessageItem	= null;
	public GameObject				m_BBSMessageItem_alliance = null;
	/// <summary>
	/// Prefab for the full-text window opened by the CoDetailWindow overloads.
	/// </summary>
	public GameObject				m_WindowTextAll		= null;

	//================================================
	//
	//	BBSThread
	//
	//	議題情報の表示
	//
	//================================================
	protected IEnumerator Init(SIM_AllianceBbsThread thread)
	{
		// Fills the view from a normal-board page: title, a current/max page label (page 2 of 5
		// shows "2/5"), then one item per message in array order. The thread id is stored so
		// detail windows and the sharing list can use it.
		m_ThreadID = thread.thread_id;
		m_Title.Text = thread.subject;
		m_PageNum.Text = string.Format("{0}/{1}", thread.page_current, thread.page_max);

		// Clearing first makes a page change replace the list instead of appending to it.
		m_ScrollList.ClearList( true );

		for (int i = 0; i < thread.messages.Length; ++i )
		{
			SIM_AllianceBbsThread.Message message = thread.messages[i];
			GameObject obj = Instantiate(m_BBSMessageItem) as GameObject;
			// If a clone fails the coroutine ends at once, keeping the items added so far and
			// skipping the slider adjustment.
			if (obj == null) yield break;
			obj.SetActive( true );

			AllianceBBS_ContentItemScript script = obj.GetComponentInChildren<AllianceBBS_ContentItemScript>() ;
			// Each item gets callbacks into this script, so taps on its player, delete and detail
			// controls arrive here typed to this board's message class, which picks the matching
			// overloads.
			script.Init(message
				, TapItemPlayer
				, TapItemDelete
				, TapItemDetail
			);

			m_ScrollList.AddItem( obj );
		}

		// Runs after all items are added so the slider matches the final list length.
		m_ArrowSlider.AdjustSlider();
	}
	protected IEnumerator Init(SIM_AllianceJoinBbsThread thread)
	{
		// Join-board version: same steps, but items come from the alliance prefab and get a fourth
		// callback, TapItemAlliance, for the poster's alliance.
		m_ThreadID_join = thread.thread_id;
		m_Title.Text		= thread.subject;
		m_PageNum.Text		= string.Format("{0}/{1}", thread.page_current, thread.page_max);

		m_ScrollList.ClearList( true );

		for (int i = 0; i < thread.messages.Length; ++i )
		{
			SIM_AllianceJoinBbsThread.Message message = thread.messages[i];
			GameObject obj = Instantiate(m_BBSMessageItem_alliance) as GameObject;
			if (obj == null) yield break;
			obj.SetActive( true );

			AllianceBBS_ContentItemScript script = obj.GetComponentInChildren<AllianceBBS_ContentItemScript>() ;
			script.Init(message
				, TapItemPlayer
				, TapItemDelete
				, TapItemDetail
			    , TapItemAlliance
			);

			m_ScrollList.AddItem( obj );
		}

		m_ArrowSlider.AdjustSlider();
	}
	protected IEnumerator Init(SIM_AllianceWorldBbsThread thread)
	{
		// World-board version, the same as the normal one apart from the message type and the id
		// field it stores.
		m_ThreadID_world = thread.thread_id;
		m_Title.Text		= thread.subject;
		m_PageNum.Text		= string.Format("{0}/{1}", thread.page_current, thread.page_max);

		m_ScrollList.ClearList( true );

		for (int i = 0; i < thread.messages.Length; ++i )
		{
			SIM_AllianceWorldBbsThread.Message message = thread.messages[i];
			GameObject obj = Instantiate(m_BBSMessageItem) as GameObject;
			if (obj == null) yield break;
			obj.SetActive( true );

			AllianceBBS_ContentItemScript script = obj.GetComponentInChildren<AllianceBBS_ContentItemScript>() ;
			script.Init(message
				, TapItemPlayer
				, TapItemDelete
				, TapItemDetail
			);

			m_ScrollList.AddItem( obj );
		}

		m_ArrowSlider.AdjustSlider();
	}

	//	プリフェッチ待機
	private IEnumerator WaitPrefetch()
	{
		// Polls once per frame until the prefetch leaves the BUSY state.
		while(CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return null;
		}
		// The prefetched result for the current board kind becomes that kind's request object, so
		// NetAccess then reads IsError and ResponseData from it; the prefetch is reset afterwards.
		AppGlobal.BBSTransition bbs_type	= AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
			m_ThreadRequest_join	= CAllianceBBS_ContentPrefetch.s_Result_join;
		}
		else if( bbs_type == AppGlobal.BBSTransition.WorldBBS )
		{
			m_ThreadRequest_world	= CAllianceBBS_ContentPrefetch.s_Result_world;
		}
		else
		{
			m_ThreadRequest			= CAllianceBBS_ContentPrefetch.s_Result;
		}
		CommonPrefetch.Reset();
	}

	//	通信
	protected IEnumerator NetAccess(int PageNo)
	{
		// Loads one page for the current board kind. When the prefetch is not IDLE its result is
		// used and PageNo is ignored; otherwise a request for the context thread's id and PageNo
		// is sent. Any error leaves through TapReturn, and success redraws through the matching
		// Init.
		AppGlobal.BBSTransition bbs_type	= AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )	//提携加盟申請BBS
		{
			//	プリフェッチがビジーならプリフェッチ終了まで待機
			if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE )
			{
				yield return StartCoroutine( WaitPrefetch() );
				
			}
			else
			{
				//プリフェッチ機能未使用
				m_ThreadRequest_join.Init(AllianceJoinBBSContextScript.s_Thread.thread_id, PageNo);
				
				yield return StartCoroutine(m_NetAccess.Access(m_ThreadRequest_join));
			}
			if( m_ThreadRequest_join.IsError() )
			{
				TapReturn();
				yield break;
			}
			// Waits for the redraw, so callers such as CoStart continue only once the list is
			// built.
			yield return StartCoroutine(Init(m_ThreadRequest_join.ResponseData.data));
		}
		else if( bbs_type == AppGlobal.BBSTransition.WorldBBS )		//ワールドBBS
		{
			//	プリフェッチがビジーならプリフェッチ終了まで待機
			if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE )
			{
				yield return StartCoroutine( WaitPrefetch() );
			}
			else
			{
				//プリフェッチ機能未使用
				m_ThreadRequest_world.Init(AllianceWorldBBSContextScript.s_Thread.thread_id, PageNo);
				
				yield return StartCoroutine(m_NetAccess.Access(m_ThreadRequest_world));
			}
			if( m_ThreadRequest_world.IsError() )
			{
				TapReturn();
				yield break;
			}
			yield return StartCoroutine(Init(m_ThreadRequest_world.ResponseData.data));
		}
		else	//ノーマルBBS
		{
			//	プリフェッチがビジーならプリフェッチ終了まで待機
			if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE )
			{
				yield return StartCoroutine( WaitPrefetch() );
			}
			else
			{
				//プリフェッチ機能未使用
				m_ThreadRequest.Init(AllianceBBSContextScript.s_Thread.thread_id, PageNo);
				
				yield return StartCoroutine(m_NetAccess.Access(m_ThreadRequest));
			}
			if( m_ThreadRequest.IsError() )
			{
				TapReturn();
				yield break;
			}
			yield return StartCoroutine(Init(m_ThreadRequest.ResponseData.data));
		}
	}

	//================================================
	//
	//	実行開始
	//
	//================================================
	protected override IEnumerator CoStart()
	{
		// Starts from black so the screen stays hidden while the first page loads.
		FadeManager.SetBlack();

		AppGlobal.BBSTransition bbs_type	= AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS ) //提携加盟申請BBS
		{
			// Delete is enabled only when the thread's del_enable_flg is above 0. For the join
			// board the delete button moves 84 units left to make room for the join-list button,
			// which is shown and enabled; the other kinds hide it.
			m_BtnDelete.controlIsEnabled = AllianceJoinBBSContextScript.s_Thread.del_enable_flg > 0;
			m_BtnDelete.gameObject.transform.localPosition += new Vector3( -84f, 0f, 0f );
			m_BtnJoinList.gameObject.SetActive(true);
			m_BtnJoinList.controlIsEnabled = true;
		}
		else if( bbs_type == AppGlobal.BBSTransition.WorldBBS )		//ワールドBBS
		{
			m_BtnDelete.controlIsEnabled = AllianceWorldBBSContextScript.s_Thread.del_enable_flg > 0;
			m_BtnJoinList.gameObject.SetActive(false);
		}
		else	//ノーマルBBS
		{
			m_BtnDelete.controlIsEnabled = AllianceBBSContextScript.s_Thread.del_enable_flg > 0;
			m_BtnJoinList.gameObject.SetActive(false);
		}

		// The first page is always page 1 and is awaited before the fade-in starts.
		yield return StartCoroutine(NetAccess(1));

		if (m_uiManager) {
			// Input is locked during the 0.2 second fade-in and unlocked after the same wait, each
			// step skipped when there is no UI manager.
			m_uiManager.LockInput();
		}
	
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);

		if (m_uiManager) {
			m_uiManager.UnlockInput();
		}

	}

	//================================================
	//
	//	書き込みボタン
	//
	//================================================
	private void TapWrite()
	{
		NextScene("AllianceBBS_Writing");
	}

    // ================================================
    //
    //	前回の議題一覧への戻る 
    //
    // ================================================
    private void TapReturn()
	{		
		// Called on a page-load error and after a successful thread delete.
		NextScene("AllianceBBS_TOP");
	}

	//================================================
	//
	//	指定ページを読み込む入口
	//
	//================================================
	private void LoadPage(int page, bool force = false)
	{
		// Clamps the requested page to 1..page_max of the last response for the current kind, and
		// skips the fetch when it equals the current page unless force is set. Example: with
		// page_max 5 and current page 5, TapNext asks for 6, which clamps to 5 and returns with no
		// request. With page_max 0 any page clamps to 0.
		AppGlobal.BBSTransition bbs_type	= AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
			page	= Math.Max( 1, page );
			page	= Math.Min( page, m_ThreadRequest_join.ResponseData.data.page_max );
			if(!force && page == m_ThreadRequest_join.ResponseData.data.page_current) return;
		}
		else if( bbs_type == AppGlobal.BBSTransition.WorldBBS )
		{
			page	= Math.Max( 1, page );
			page	= Math.Min( page, m_ThreadRequest_world.ResponseData.data.page_max );
			if(!force && page == m_ThreadRequest_world.ResponseData.data.page_current) return;
		}
		else
		{
			page	= Math.Max( 1, page );
			page	= Math.Min( page, m_ThreadRequest.ResponseData.data.page_max );
			if(!force && page == m_ThreadRequest.ResponseData.data.page_current) return;
		}
		// The fetch coroutine is started but not awaited, so this returns before the new page is
		// shown.
		StartCoroutine(NetAccess(page));
	}

	//================================================
	//
	//	最初のページへ移動 
	//
	//================================================
	private void TapFirst()
	{
		// Page 1 goes through the same clamp and same-page check, so tapping it while on page 1
		// sends nothing.
		LoadPage(1);
	}

	//================================================
	//
	//	次のページへ移動 
	//
	//================================================
	private void TapNext()
	{
		// Reads the current page from the last response of the current kind; stepping past the
		// last page is absorbed by LoadPage's clamp.
		AppGlobal.BBSTransition bbs_type	= AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
			LoadPage(m_ThreadRequest_join.ResponseData.data.page_current + 1);
		}
		else if( bbs_type == AppGlobal.BBSTransition.WorldBBS )
		{
			LoadPage(m_ThreadRequest_world.ResponseData.data.page_current + 1);
		}
		else
		{
			LoadPage(m_ThreadRequest.ResponseData.data.page_current + 1);
		}		
	}

	//================================================
	//
	//	前のページへ移動 
	//
	//================================================
	private void TapBefore()
	{
		// Going back from page 1 asks for page 0, which LoadPage raises to 1 and then drops as the
		// current page.
		AppGlobal.BBSTransition bbs_type	= AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
			LoadPage(m_ThreadRequest_join.ResponseData.data.page_current - 1);
		}
		else if( bbs_type == AppGlobal.BBSTransition.WorldBBS )
		{
			LoadPage(m_ThreadRequest_world.ResponseData.data.page_current - 1);
		}
		else
		{
			LoadPage(m_ThreadRequest.ResponseData.data.page_current - 1);
		}
		
	}

	//================================================
	//
	//	最後のページへ移動 
	//
	//================================================
	private void TapLast()
	{
		// Jumps to page_max as held in the last response of the current kind.
		AppGlobal.BBSTransition bbs_type	= AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS )
		{
			LoadPage(m_ThreadRequest_join.ResponseData.data.page_max);
		}
		else if( bbs_type == AppGlobal.BBSTransition.WorldBBS )
		{
			LoadPage(m_ThreadRequest_world.ResponseData.data.page_max);
		}
		else
		{
			LoadPage(m_ThreadRequest.ResponseData.data.page_max);
		}
	}

	//================================================
	//
	//	議題を削除 
	//
	//================================================
	private IEnumerator CoDeleteThread()
	{
		// Shows a confirmation window and polls its Status each frame while it is WAIT. The window
		// is destroyed whatever the choice, and any result other than OK ends here.
		GameObject obj = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/Content/Window_ConfirmationThread")) as GameObject;
		if (obj == null) yield break;

		SceneManager.AppendSceneRoot(obj);

		AllianceWindowBaseScript script = obj.GetComponentInChildren<AllianceWindowBaseScript>();
		while (script.Status == AllianceWindowBaseScript.STATUS.WAIT) {
			yield return null;
		}
		AllianceWindowBaseScript.STATUS ret = script.Status;
		Destroy(obj);
		if( ret != AllianceWindowBaseScript.STATUS.OK ) yield break;

		// Deletes the thread id held by the current kind's context script. On error the scene
		// stays as it is; on success it returns to the topic list.
		AppGlobal.BBSTransition bbs_type	= AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS ) //提携加盟申請BBS
		{
			m_DeleteThreadRequest_join.Init(AllianceJoinBBSContextScript.s_Thread.thread_id);
			yield return StartCoroutine(m_NetAccess.Access(m_DeleteThreadRequest_join));
			if( m_DeleteThreadRequest_join.IsError()) yield break;
		}
		else if( bbs_type == AppGlobal.BBSTransition.WorldBBS ) //ワールドBBS
		{
			m_DeleteThreadRequest_world.Init(AllianceWorldBBSContextScript.s_Thread.thread_id);
			yield return StartCoroutine(m_NetAccess.Access(m_DeleteThreadRequest_world));
			if( m_DeleteThreadRequest_world.IsError()) yield break;
		}
		else	//ノーマルBBS
		{
			m_DeleteThreadRequest.Init(AllianceBBSContextScript.s_Thread.thread_id);
			yield return StartCoroutine(m_NetAccess.Access(m_DeleteThreadRequest));
			if( m_DeleteThreadRequest.IsError()) yield break;
		}
		
		TapReturn();
	}

	//================================================
	//
	//	議題を削除 
	//
	//================================================
	private void TapDelete()
	{
		StartCoroutine(CoDeleteThread());
	}

	//================================================
	//
	//	共有状況一覧を作る
	//
	//================================================
	protected void CreateSharingListWindow()
	{
		// Completion callback for the sharing-list request: nothing is shown on error or if the
		// window prefab fails to clone. The window is kept in m_OuterUI and given the whole
		// response.
		if( m_NetSharingListRequest.IsError() ) return;
		//	ウィンドウを作る
		m_OuterUI = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/AllianceBBSSharingListWindow")) as GameObject;
		if( m_OuterUI == null ) return;

		//	ウィンドウに初期データを設定
		AllianceBBSSharingListWindowScript script = m_OuterUI.GetComponent<AllianceBBSSharingListWindowScript>();
		if(script != null){
			script.SetInitData( m_NetSharingListRequest.ResponseData );
		}
	}

	//================================================
	//
	//	共有状況一覧ウィンドウを呼び出す
	//
	//================================================
	public void CallSharingListWindow(int thread_id)
	{
		// Drops the reference to any earlier window before the new request starts.
		if( m_OuterUI != null){
			m_OuterUI	= null;
		}
		//	通信
		m_NetSharingListRequest.Init(thread_id);
		// CreateSharingListWindow is handed over as the callback, so the window is built from the
		// response rather than in this method.
		m_NetAccess.ProcessNetAccess( m_NetSharingListRequest, CreateSharingListWindow );
	}

	//================================================
	//
	//	共有状況一覧ボタン
	//
	//================================================
	private void TapJoinList()
	{
		// Picks the thread id stored by the last Init of the current kind. Only an id above -1
		// sends the request, and ids not set yet are 0, so those pass too.
		int thread_id = -1;
		AppGlobal.BBSTransition bbs_type	= AppGlobal.GetBBSTransition(false);
		if( bbs_type == AppGlobal.BBSTransition.AllianceJoinBBS ) //提携加盟申請BBS
		{
			thread_id	= m_ThreadID_join;
		}
		else if( bbs_type == AppGlobal.BBSTransition.WorldBBS ) //ワールドBBS
		{
			thread_id	= m_ThreadID_world;
		}
		else	//ノーマルBBS
		{
			thread_id	= m_ThreadID;
		}

		if( thread_id > -1 ){
			//	共有状況一覧ウィンドウを呼び出す
			CallSharingListWindow( thread_id );
		}
	}

	//================================================
	// 
	//	アイテムフレームボタンに登録されるメソッド
	//	プレイヤーをタップ
	//================================================
	private void TapItemPlayer(SIM_AllianceBbsThread.Message message){
		// Stores the poster's user id for the profile scene, then switches to it; the three
		// overloads differ only in message type.
		AppGlobal.SetUserIDForProfile(message.create_user_id);
		NextScene("ProfileTop");
	}
	private void TapItemPlayer(SIM_AllianceJoinBbsThread.Message message){
		AppGlobal.SetUserIDForProfile(message.create_user_id);
		NextScene("ProfileTop");
	}
	private void TapItemPlayer(SIM_AllianceWorldBbsThread.Message message){
		AppGlobal.SetUserIDForProfile(message.create_user_id);
		NextScene("ProfileTop");
	}

	//	アイテムフレームボタンに登録されるメソッド
	//	提携連合軍をタップ
	private void TapItemAlliance(SIM_AllianceJoinBbsThread.Message message){
		// Passes the poster's alliance id with a scene name to AppGlobal, then opens the alliance
		// scene.
		AppGlobal.SetAllianceID(message.create_alliance_id, "AllianceBBS_Top");
		NextScene("AllianceBoot");
	}

	//	アイテムボタンに登録されるメソッド
	//	マップ座標リンクをタップ	
	private void TapItemLocation(int x, int y){
		// Converts map coordinates to a field id, stores it as the jump target and opens the map.
		int fieldID = ServerUtility.GetMapFieldId(x, y);
		AppGlobal.fieldJumpID = fieldID;
		NextScene("Map");
	}

	//	アイテムボタンに登録されるメソッド
	//	詳細ウィンドウ表示
	private IEnumerator CoDetailWindow(SIM_AllianceBbsThread.Message message)
	{
		// Opens the full-text window for one message with this board kind's thread id and wires
		// its player and map-location links back here. The window is destroyed once Status leaves
		// WAIT.
		GameObject windowPrefab = Instantiate(m_WindowTextAll) as GameObject;
		if (windowPrefab == null) yield break;
		SceneManager.AppendSceneRoot(windowPrefab);
		windowPrefab.SetActive( true );
		AllianceBBS_ResWindowScript script = windowPrefab.GetComponentInChildren<AllianceBBS_ResWindowScript>();
		script.Init(m_ThreadID, message
			,TapItemPlayer
			,TapItemLocation
		);
		while (script.Status == AllianceWindowBaseScript.STATUS.WAIT ) {
			yield return null;
		}
		Destroy(windowPrefab);
	}
	private IEnumerator CoDetailWindow(SIM_AllianceJoinBbsThread.Message message)
	{
		// Join-board version; it passes m_ThreadID_join, and the world version below passes
		// m_ThreadID_world.
		GameObject windowPrefab = Instantiate(m_WindowTextAll) as GameObject;
		if (windowPrefab == null) yield break;
		SceneManager.AppendSceneRoot(windowPrefab);
		windowPrefab.SetActive( true );
		AllianceBBS_ResWindowScript script = windowPrefab.GetComponentInChildren<AllianceBBS_ResWindowScript>();
		script.Init(m_ThreadID_join, message
			,TapItemPlayer
			,TapItemLocation
		);
		while (script.Status == AllianceWindowBaseScript.STATUS.WAIT ) {
			yield return null;
		}
		Destroy(windowPrefab);
	}
	private IEnumerator CoDetailWindow(SIM_AllianceWorldBbsThread.Message message)
	{
		GameObject windowPrefab = Instantiate(m_WindowTextAll) as GameObject;
		if (windowPrefab == null) yield break;
		SceneManager.AppendSceneRoot(windowPrefab);
		windowPrefab.SetActive( true );
		AllianceBBS_ResWindowScript script = windowPrefab.GetComponentInChildren<AllianceBBS_ResWindowScript>();
		script.Init(m_ThreadID_world, message
			,TapItemPlayer
			,TapItemLocation
		);
		while (script.Status == AllianceWindowBaseScript.STATUS.WAIT ) {
			yield return null;
		}
		Destroy(windowPrefab);
	}
	// 詳細
	private void TapItemDetail(SIM_AllianceBbsThread.Message message){
		// Run as a coroutine so the item callback returns at once while the window waits.
		StartCoroutine(CoDetailWindow(message));
	}
	private void TapItemDetail(SIM_AllianceJoinBbsThread.Message message){
		StartCoroutine(CoDetailWindow(message));
	}
	private void TapItemDetail(SIM_AllianceWorldBbsThread.Message message){
		StartCoroutine(CoDetailWindow(message));
	}

	//================================================
	//
	//  返信を削除 
	//
	//================================================
	private IEnumerator CoDeleteMessage(SIM_AllianceBbsThread.Message message)
	{
		// Same confirm-then-request steps as CoDeleteThread, but on success it reloads page 1 with
		// force set, so the list is fetched again even when page 1 is already shown.
		GameObject obj = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/Content/Window_ConfirmationMessage")) as GameObject;
		if (obj == null) yield break;

		SceneManager.AppendSceneRoot(obj);

		AllianceWindowBaseScript script = obj.GetComponentInChildren<AllianceWindowBaseScript>();
		while (script.Status == AllianceWindowBaseScript.STATUS.WAIT) {
			yield return null;
		}
		AllianceWindowBaseScript.STATUS ret = script.Status;
		Destroy(obj);
		if( ret != AllianceWindowBaseScript.STATUS.OK ) yield break;

		// メッセージを削除
		m_DeleteMessageRequest.Init(message.msg_idt);
		yield return StartCoroutine(m_NetAccess.Access(m_DeleteMessageRequest));
		if( m_DeleteMessageRequest.IsError()) yield break;
		// メッセージを取得
		LoadPage(1, true);
	}
	private IEnumerator CoDeleteMessage(SIM_AllianceJoinBbsThread.Message message)
	{
		GameObject obj = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/Content/Window_ConfirmationMessage")) as GameObject;
		if (obj == null) yield break;

		SceneManager.AppendSceneRoot(obj);

		AllianceWindowBaseScript script = obj.GetComponentInChildren<AllianceWindowBaseScript>();
		while (script.Status == AllianceWindowBaseScript.STATUS.WAIT) {
			yield return null;
		}
		AllianceWindowBaseScript.STATUS ret = script.Status;
		Destroy(obj);
		if( ret != AllianceWindowBaseScript.STATUS.OK ) yield break;

		// メッセージを削除
		m_DeleteMessageRequest_join.Init(message.msg_id);
		// Join-board messages are deleted through the join request, using the message's msg_id.
		yield return StartCoroutine(m_NetAccess.Access(m_DeleteMessageRequest_join));
		if( m_DeleteMessageRequest_join.IsError()) yield break;
		// メッセージを取得
		LoadPage(1, true);
	}
	private IEnumerator CoDeleteMessage(SIM_AllianceWorldBbsThread.Message message)
	{
		GameObject obj = Instantiate(ResourceManager.Load("SIM/Alliance/AllianceBBS/Prefabs/Content/Window_ConfirmationMessage")) as GameObject;
		if (obj == null) yield break;

		SceneManager.AppendSceneRoot(obj);

		AllianceWindowBaseScript script = obj.GetComponentInChildren<AllianceWindowBaseScript>();
		while (script.Status == AllianceWindowBaseScript.STATUS.WAIT) {
			yield return null;
		}
		AllianceWindowBaseScript.STATUS ret = script.Status;
		Destroy(obj);
		if( ret != AllianceWindowBaseScript.STATUS.OK ) yield break;

		// メッセージを削除
		m_DeleteMessageRequest_world.Init(message.msg_idt);
		yield return StartCoroutine(m_NetAccess.Access(m_DeleteMessageRequest_world));
		if( m_DeleteMessageRequest_world.IsError()) yield break;
		
		// メッセージを取得
		LoadPage(1, true);
	}
	/// <summary>
	/// Each overload starts the delete flow for its board kind's message type; the matching one is
	/// bound when Init hands the callbacks to each item.
	/// </summary>
	private void TapItemDelete(SIM_AllianceBbsThread.Message message){
		StartCoroutine(CoDeleteMessage(message));
	}
	private void TapItemDelete(SIM_AllianceJoinBbsThread.Message message){
		StartCoroutine(CoDeleteMessage(message));
	}
	private void TapItemDelete(SIM_AllianceWorldBbsThread.Message message){
		StartCoroutine(CoDeleteMessage(message));
	}

}
