/*
 * Loads alliance management data, either by taking a pending prefetch result or by sending a fresh
 * request. It then hands the data to the leader or the member sub-panel and builds a scroll list
 * of pending requests: BBS join, join, leave and invite. Each row carries accept, deny and profile
 * callbacks. Accept and deny open a confirmation dialog, send the matching request and then reload
 * through CoRestart. An accepted invite returns to the alliance screen instead of reloading.
 * m_ListItems owns the row instances, and the scroll list is refilled from it whenever the panel
 * is re-enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AllianceNS;

[AddComponentMenu("")]
public class AllianceManagePanelAllianceRootScript : AllianceManagePanelSelectBaseScript
{
	// 受信データ
	public SIM_AllianceManage m_SimData;

	// リーダー用コンポーネント
	public AllianceManagePanelAllianceScript m_Leader;
	// メンバー用コンポーネント
	public AllianceManagePanelAllianceMemberScript m_Member;

	// スクロールリスト
	public UIScrollList m_ScrollList;
	// スライダー
	public ArrowSliderScript m_Slider;
	// リクエスト用プレハブ
	public GameObject m_PrefabRequest;

	// 通信
	protected CNetManageRequest 		m_NetManageRequest = new CNetManageRequest();
	/// <summary>
	/// These request objects are reused fields. Each accept or deny callback re-Inits one of them
	/// with the row's id just before passing it to CoRequestResponseFlow.
	/// </summary>
	protected CNetBBSJoinReqAccept		m_NetBBSJoinReqAccept = new CNetBBSJoinReqAccept();
	protected CNetBBSJoinReqDeny		m_NetBBSJoinReqDeny = new CNetBBSJoinReqDeny();
	protected CNetJoinReqAccept 		m_NetJoinReqAccept = new CNetJoinReqAccept();
	protected CNetJoinReqDeny 			m_NetJoinReqDeny = new CNetJoinReqDeny();
	protected CNetLeaveReqAccept 		m_NetLeaveReqAccept = new CNetLeaveReqAccept();
	protected CNetLeaveReqDeny 			m_NetLeaveReqDeny = new CNetLeaveReqDeny();
	protected CNetInviteReqAccept 		m_NetInviteReqAccept = new CNetInviteReqAccept();
	protected CNetInviteReqDeny 		m_NetInviteReqDeny = new CNetInviteReqDeny();

	// リストに管理された要素
	List<GameObject> m_ListItems = new List<GameObject>();

	// プレハブパス
	static string PrefabPath = "SIM/Alliance/AllianceManage/Prefabs/";

	//============================================================
	// 外部インターフェイス
	//------------------------------------------------------------
	public void Restart()
	{
		// The reload runs as a coroutine so the caller is not blocked while the network access is
		// in progress.
		StartCoroutine( CoRestart() );
	}

	//============================================================

	IEnumerator WaitPrefetch()
	{
		// Polls once per frame until the prefetch leaves BUSY.
		while( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY ){
			yield return 0;
		}
		// The field is replaced by the prefetch's result object, so later Init calls in CoRestart
		// act on that object.
		m_NetManageRequest = CAllianceManagePrefetch.s_Result;
		CommonPrefetch.Reset();
	}

	IEnumerator CoRestart()
	{
		// Existing rows are destroyed before loading, so the list stays empty if the load then
		// fails.
		Clear();
// 初期化
		m_Mode = EXEC_MODE.EM_INIT;
// データの受信
		if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE ){
			yield return StartCoroutine( WaitPrefetch() );
		}else{
			m_NetManageRequest.Init( AllianceContextScript.s_SIMAlliance.alliance_id );
			yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetManageRequest ) );
		}
		// On error the app script exits and NetDone is never reached.
		if( m_NetManageRequest.IsError() == true ){
			// エラーだったら抜ける
			m_AppScript.Exit();
			yield break;
		}
		// NetDone checks the error again itself, so it does not depend on this caller's check.
		NetDone();
	}

	// 通信の終了処理
	//------------------------------------------------------------
	void NetDone()
	{
		if( m_NetManageRequest.IsError() == true ){
			// エラーだったら抜ける
			m_AppScript.Exit();
			return ;
		}
		m_SimData = m_NetManageRequest.ResponseData.data;
		// Any nonzero is_leader counts as leader. This shared flag is also what Tap() in the base
		// class uses to decide which panel to hide.
		m_AppScript.m_is_leader = (m_SimData.is_leader != 0);
		if( m_AppScript.m_is_leader == true ){
			m_Leader.Setup( m_SimData );
		}else{
			m_Member.Setup( m_SimData );
		}
		// Rows are built only after the sub-panel Setup, and the mode switches to EM_NORMAL only
		// once the list is filled.
		SetupListItem();
		m_Mode = EXEC_MODE.EM_NORMAL;
	}

	//============================================================
	// リストアイテムの管理
	// インスタンスを作り、
	// スクロールリストにアイテムを挿入
	//------------------------------------------------------------
	void Clear()
	{
		// Detaches the rows from the scroll list. The loop below destroys each instance held in
		// m_ListItems and skips entries that are already null.
		m_ScrollList.ClearList( false );
		for( int i = 0; i < m_ListItems.Count; i++ ){
			GameObject item = m_ListItems[i];
			if( item != null ){
				GameObject.Destroy( item );
			}
		}
		m_ListItems.Clear();
	}

	// リストに追加
	//------------------------------------------------------------
	void AddListItem( AllianceManageItemAllianceScript.Type type,
						 	  SIM_AllianceManage.Request request,
						 	  AllianceManageItemAllianceScript.Callback cb_yes,
						 	  AllianceManageItemAllianceScript.Callback cb_no,
						 	  AllianceManageItemAllianceScript.Callback cb_prof )
	{
// インスタンス化
		GameObject item = GameObject.Instantiate( m_PrefabRequest ) as GameObject;
		// The prefab instance is activated explicitly before its proxy is initialised.
		item.SetActive( true );
		AllianceManageItemAllianceProxyScript request_proxy = item.GetComponent<AllianceManageItemAllianceProxyScript>();
		// The proxy keeps the row's request and the three callbacks. Each callback receives that
		// request back when it is invoked.
		request_proxy.Init( type, request, cb_yes, cb_no, cb_prof );

		// Removes the MeshRenderer from the first UIButton found among the item's children.
		UIButton btn_yes = item.GetComponentInChildren<UIButton>();
		MeshRenderer mr_btn_yes = btn_yes.GetComponent<MeshRenderer>();
		Destroy( mr_btn_yes );
		// The item is only tracked here. It reaches the scroll list later, when SetScrollList
		// runs.
		m_ListItems.Add( item );
	}

	//============================================================
	// スクロールリストへのリストの設定
	//------------------------------------------------------------
	void SetScrollList()
	{
		// With no rows, the scroll list and the slider are left untouched.
		if( m_ListItems.Count <= 0 ){
			return ;
		}
		// The list is cleared first so that repeated calls rebuild it rather than add duplicates.
		m_ScrollList.ClearList( false );
		for( int i = 0; i < m_ListItems.Count; i++ ){
			GameObject item = m_ListItems[i];
			AllianceManageItemAllianceProxyScript proxy = item.GetComponent<AllianceManageItemAllianceProxyScript>();
			// Each proxy's OnDisable is called before its item is handed to the scroll list.
			proxy.OnDisable();
			m_ScrollList.AddItem( item );
		}
		// The slider is adjusted after the list contents change.
		m_Slider.AdjustSlider();
	}

	//============================================================

	void ClearScrollList()
	{
		if( m_ListItems.Count <= 0 ){
			return ;
		}
		// Unlike Clear, this keeps every instance in m_ListItems, so the rows can be re-added
		// later without being recreated.
		m_ScrollList.ClearList( false );
		for( int i = 0; i < m_ListItems.Count; i++ ){
			GameObject item = m_ListItems[i];
			AllianceManageItemAllianceProxyScript proxy = item.GetComponent<AllianceManageItemAllianceProxyScript>();
			proxy.OnDisable();
		}
	}

	//============================================================

	IEnumerator CoOnEnable()
	{
		// Waits one frame before refilling the list that OnEnable just emptied.
		yield return 0;
		SetScrollList();
	}

	// インクリメンタルサーチパネルが閉じたら復帰
	//------------------------------------------------------------
	void OnEnable()
	{
		// On enable the list is emptied right away and refilled on the next frame from the
		// retained rows.
		ClearScrollList();
		StartCoroutine( CoOnEnable() );
	}

	// リストにアイテムをセットする
	//------------------------------------------------------------
	void SetupListItem()
	{
// 勧誘申請（リーダー専用）
		if( m_SimData.is_leader == 1 && m_SimData.bbs_join_req_list != null ){
			// BBS join rows are added only when is_leader equals exactly 1. The other three lists
			// are added for everyone. The order of these sections decides the display order: BBS
			// join, then join, then leave, then invite.
			for( int i = 0; i < m_SimData.bbs_join_req_list.Length; i++ ){
				AddListItem( AllianceManageItemAllianceScript.Type.BbsJoin,
							 m_SimData.bbs_join_req_list[i],
							 new AllianceManageItemAllianceScript.Callback(CallbackBBSJoinReq_Yes),
							 new AllianceManageItemAllianceScript.Callback(CallbackBBSJoinReq_No),
							 new AllianceManageItemAllianceScript.Callback(CallbackProfile)
							 );
			}
		}
// 入盟申請
		if( m_SimData.join_req_list != null ){
			// A null list adds nothing. Every row gets the same profile callback.
			for( int i = 0; i < m_SimData.join_req_list.Length; i++ ){
				AddListItem( AllianceManageItemAllianceScript.Type.Join,
							 m_SimData.join_req_list[i],
							 new AllianceManageItemAllianceScript.Callback(CallbackJoin_Yes),
							 new AllianceManageItemAllianceScript.Callback(CallbackJoin_No),
							 new AllianceManageItemAllianceScript.Callback(CallbackProfile)
							 );
			}
		}
// 脱退申請
		if( m_SimData.leave_req_list != null ){
			for( int i = 0; i < m_SimData.leave_req_list.Length; i++ ){
				AddListItem( AllianceManageItemAllianceScript.Type.Leave,
							 m_SimData.leave_req_list[i],
							 new AllianceManageItemAllianceScript.Callback(CallbackLeave_Yes),
							 new AllianceManageItemAllianceScript.Callback(CallbackLeave_No),
							 new AllianceManageItemAllianceScript.Callback(CallbackProfile)
							 );
			}
		}
// 招待申請
		if( m_SimData.invite_req_list != null ){
			for( int i = 0; i < m_SimData.invite_req_list.Length; i++ ){
				// Invite rows are the only ones whose accept callback ends by returning to the
				// alliance screen.
				AddListItem( AllianceManageItemAllianceScript.Type.Invite,
							 m_SimData.invite_req_list[i],
							 new AllianceManageItemAllianceScript.Callback(CallbackInvite_Yes),
							 new AllianceManageItemAllianceScript.Callback(CallbackInvite_No),
							 new AllianceManageItemAllianceScript.Callback(CallbackProfile)
							 );
			}
		}
// 受信したデータをリストにセットする
		SetScrollList();
	}

	//============================================================
	// 処理フロー
	//------------------------------------------------------------
	IEnumerator CoRequestResponseFlow( SIM_AllianceManage.Request request,
										string str_dialog,
										Shop.INetAccessRequest netRequest,
										bool bRetAlliance = false )
	{
		// 申請を確認するダイアログを開く
		GameObject window = GameObject.Instantiate( ResourceManager.Load(PrefabPath+"AlcWindow_Confirm") ) as GameObject;
		// If the dialog cannot be created, the flow ends without sending the request.
		if( window == null ){
			yield break;
		}
		SceneManager.AppendSceneRoot( window );
		GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
		AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
		if( gWnd == null || script == null ){
			yield break;
		}
		// The text is whichever of str_dialog or str_dialog_deny the calling callback passed in.
		gWnd.m_Text = str_dialog;
		// 選択が行われるまで待つ
		while( script.Status == AllianceWindowBaseScript.STATUS.NONE ){
			// Polls once per frame until the window's Status leaves NONE.
			yield return 0;
		}
		// The status is read before the window is destroyed.
		AllianceWindowBaseScript.STATUS result = script.Status;
		// タッチが終わったらパネルを消す
		Destroy( window );
		// CANCEL or CLOSE ends the flow. Any other status sends netRequest.
		switch( result ){
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
			// キャンセルだったら終わり
			yield break;
		}
		// 修正したので再リクエストを発行して、リストを更新
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access(netRequest) );
		// The screen returns only when the request succeeds and bRetAlliance is set. In every
		// other case, including an error, the list is reloaded.
		if( netRequest.IsError() == false ){
			if( bRetAlliance == true ){
				m_AppScript.TapReturn();
				yield break;
			}
		}
		yield return StartCoroutine( CoRestart() );
	}

	//============================================================
	// プロフィールをおす
	//------------------------------------------------------------
	void CallbackBBSJoinReq_Yes( SIM_AllianceManage.Request request )
	{
		// BBS join requests are keyed by the row's alliance_id. The other request kinds use the
		// row's id.
		m_NetBBSJoinReqAccept.Init( request.alliance_id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog, m_NetBBSJoinReqAccept ) );
	}
	void CallbackBBSJoinReq_No( SIM_AllianceManage.Request request )
	{
		m_NetBBSJoinReqDeny.Init( request.alliance_id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog_deny, m_NetBBSJoinReqDeny ) );
	}
	void CallbackJoin_Yes( SIM_AllianceManage.Request request )
	{
		m_NetJoinReqAccept.Init( request.id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog, m_NetJoinReqAccept ) );
	}
	void CallbackJoin_No( SIM_AllianceManage.Request request )
	{
		m_NetJoinReqDeny.Init( request.id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog_deny, m_NetJoinReqDeny ) );
	}
	void CallbackLeave_Yes( SIM_AllianceManage.Request request )
	{
		m_NetLeaveReqAccept.Init( request.id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog, m_NetLeaveReqAccept ) );
	}
	void CallbackLeave_No( SIM_AllianceManage.Request request )
	{
		m_NetLeaveReqDeny.Init( request.id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog_deny, m_NetLeaveReqDeny ) );
	}
	void CallbackInvite_Yes( SIM_AllianceManage.Request request )
	{
		m_NetInviteReqAccept.Init( request.id );
		// This is the only callback that passes bRetAlliance as true.
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog, m_NetInviteReqAccept, true ) );
	}
	void CallbackInvite_No( SIM_AllianceManage.Request request )
	{
		m_NetInviteReqDeny.Init( request.id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog_deny, m_NetInviteReqDeny ) );
	}
	void CallbackProfile( SIM_AllianceManage.Request request )
	{
		// Opens the profile for the row's id.
		m_AppScript.Profile( request.id );
	}

	//============================================================
	void TapAlliance()
	{
		// Hides the panel that does not match the leader flag, then reloads the data.
		Tap();
		Restart();
	}

}
