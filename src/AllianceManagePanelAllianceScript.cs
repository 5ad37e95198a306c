/*
 * Leader management panel. Setup shows the recruit state, enables or disables four buttons
 * according to member count, the leader flag and the leader-change state, and shows a
 * leader-change countdown when one is running. Update refreshes that countdown every frame, and
 * the app exits when it reaches zero. Button taps start coroutines: a member-select flow (fetch a
 * menu, pick a member in a window, execute, reload), a recruit-state dialog, an estrangement
 * confirmation, and a sub-leader dismissal. CoRestart refetches the data and runs Setup again.
 */
using System.Collections;
using UnityEngine;
using AllianceNS;

[AddComponentMenu("")]
public class AllianceManagePanelAllianceScript : AllianceManagePanelBaseScript
{
	// 受信データ
	public SIM_AllianceManage m_SimData;

	public SpriteText		m_TextComment;
	public SpriteText		m_TextRecruitState;		// 募集状態
	/// <summary>
	/// Shows leader_change_name with the countdown. It is rendered only while is_leader_change is
	/// nonzero.
	/// </summary>
	public SimpleSpriteSystemFont m_TextLeaderChangeTime;	// 池の水を入れ替えるまでの時間

	public UIButton	m_BtnLeader;
	public UIButton	m_BtnSubLeader;
	public UIButton	m_BtnBanish;
	public UIButton	m_BtnEstrangement;

	/// <summary>
	/// This panel sends its own management request, separate from the root panel's.
	/// </summary>
	protected CNetManageRequest	m_NetManageRequest = new CNetManageRequest();

	// コールバック
	protected CNetLeaderMenu m_NetLeaderMenu = new CNetLeaderMenu();
	protected CNetLeaderChangeReq m_NetLeaderChangeReq = new CNetLeaderChangeReq();

	protected CNetSubleaderMenu m_NetSubleaderMenu = new CNetSubleaderMenu();
	protected CNetSubleaderSet m_NetSubleaderSet = new CNetSubleaderSet();
	protected CNetSubleaderClear m_NetSubleaderClear = new CNetSubleaderClear();

	protected CNetMemberBanishMenu m_NetMemberBanishMenu = new CNetMemberBanishMenu();
	protected CNetMemberBanishExec m_NetMemberBanishExec = new CNetMemberBanishExec();

	protected CNetRecruit	m_NetRecruit = new CNetRecruit();

	// ラベルの更新をするため
	protected long m_RemainingSeconds = -1;

	// プレハブパス
	static string PrefabPath = "SIM/Alliance/AllianceManage/Prefabs/";

	// 終了処理
	void Clear()
	{
		// Resetting to -1 makes the next SetLeaderChangeTM call redraw the label for any remaining
		// value other than -1.
		m_RemainingSeconds = -1;
	}

	//募集状態をセットする
	void SetupRecruitStatement( int recruit_flg )
	{
		// Both labels are taken from recruit_flg: the state name and a short comment.
		m_TextRecruitState.Text = Alliance.GetRecruitmentStateName(recruit_flg);
		m_TextComment.Text = Alliance.GetRecruitmentStateCommentShort(recruit_flg);
	}

	// 更新のされ方をみて、残り時間（第一引数）を更新する
	void SetLeaderChangeTM( long remaining )
	{
		// The label is rebuilt only when the seconds value changes, not on every frame.
		if( m_RemainingSeconds == remaining ){
			return;
		}
		m_RemainingSeconds = remaining;
		// When the time runs out, the app exits instead of showing the label. For example, a
		// remaining value of 0 calls Exit.
		if( m_RemainingSeconds <= 0 ){
			m_AppScript.Exit();
			return ;
		}
		// The label reads as the name followed by the formatted remaining time in parentheses.
		m_TextLeaderChangeTime.m_Text = m_SimData.leader_change_name + "(" + ServerWebAccessMain.GetStringFromSecond( remaining ) + ")";
		m_TextLeaderChangeTime.SetText();
	}

	// 有効性に応じてボタンの点灯/消灯をする
	void SetTextColor( UIButton button )
	{
		// A null button is ignored.
		if( button == null ){
			return ;
		}
		if( button.spriteText != null ){
			Color color = button.spriteText.Color;
			// Only the alpha changes: 1.0 when the control is enabled and 0.5 when disabled. The
			// RGB values are kept.
			if( button.controlIsEnabled == true ){
				color.a = 1.0f;
			}else{
				color.a = 0.5f;
			}
			button.spriteText.Color = color;
		}
	}

	//============================================================
	// UIButton の有効/無効を切り替えつつ、スクリプトも止める
	//------------------------------------------------------------
	void SetButtonState( UIButton button, bool enable )
	{
		// Sets both the component's enabled flag and its control flag.
		button.enabled = enable;
		button.controlIsEnabled = enable;
	}

	//============================================================
	public void Setup( SIM_AllianceManage data )
	{
		Clear();
		m_SimData = data;

		SetupRecruitStatement( data.recruit_flg );

		// ひとまず有効化しといて
		SetButtonState( m_BtnLeader,		true );
		SetButtonState( m_BtnSubLeader,		true );
		SetButtonState( m_BtnBanish,		true );
		SetButtonState( m_BtnEstrangement,	true );

		// 盟友数が 1名以上いるなら盟友関係は無効
		if( data.member_num > 1 ){
			// Estrangement is available only to a sole member. For example, with member_num 3 it
			// is disabled.
			SetButtonState( m_BtnEstrangement, false );
		}
		// 盟主かSIMメンバー数が 1名なら盟主、副盟主、追放は無効
		if( data.member_num <= 1 || data.is_leader == 0 ){
			// The leader, sub-leader and banish buttons need a leader and at least two members.
			// For example, a leader with member_num 1 keeps only estrangement enabled.
			SetButtonState( m_BtnLeader,	false );
			SetButtonState( m_BtnSubLeader, false );
			SetButtonState( m_BtnBanish,	false );
		}
		if( data.is_leader_change != 0 ){	// 池の水を入れ替え中なら盟主委譲は出来ない
			// A running leader change overrides the leader button even when the rules above
			// enabled it. It also makes the countdown visible in white. Otherwise the countdown is
			// hidden and its colour cleared.
			SetButtonState( m_BtnLeader, false );
			m_TextLeaderChangeTime.gameObject.SetActive(true);
			m_TextLeaderChangeTime.renderer.enabled = true;
			m_TextLeaderChangeTime.m_Color = Color.white;
			SetLeaderChangeTM( ServerWebAccessMain.GetSecondsRemaining( m_SimData.leader_change_tm ) );
		}else{
			m_TextLeaderChangeTime.renderer.enabled = false;
			m_TextLeaderChangeTime.m_Color = Color.clear;
		}
		// 割と強引に文字列を消しにかかるです
		if( data.subleader_exist != 0 ){
			// The same subleader_exist flag also decides which branch TapSubleader takes.
			m_BtnSubLeader.Text = MLTable.GetString(935); // 任命を見直すです
		}else{
			m_BtnSubLeader.Text = MLTable.GetString(934);	// 任命するです
		}
		// Text colours are set last because they read the controlIsEnabled values set above.
		SetTextColor( m_BtnLeader );
		SetTextColor( m_BtnSubLeader );
		SetTextColor( m_BtnBanish );
		SetTextColor( m_BtnEstrangement );
	}
	void Update()
	{
		// Polls the remaining time every frame while a leader change is active. SetLeaderChangeTM
		// redraws only when the value changes.
		if( m_SimData != null ){
			if( m_SimData.is_leader_change != 0 ){	// 池の水を入れ替え中なら盟主委譲は出来ない
				SetLeaderChangeTM( ServerWebAccessMain.GetSecondsRemaining( m_SimData.leader_change_tm ) );
			}
		}
	}

	// 内部処理
	//============================================================
	// コルーチンメイン
	//------------------------------------------------------------
	IEnumerator CoRestart()
	{
// 初期化
		m_Mode = EXEC_MODE.EM_INIT;
// データの受信
		m_NetManageRequest.Init( AllianceContextScript.s_SIMAlliance.alliance_id );
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetManageRequest ) );
		if( m_NetManageRequest.IsError() == true ){
			// エラーだったら抜ける
			m_AppScript.Exit();
			yield break;
		}
		// Runs Setup again on the fresh data, which re-evaluates all button states.
		Setup( m_NetManageRequest.ResponseData.data );
		m_Mode = EXEC_MODE.EM_NORMAL;
	}

	//============================================================
	void TapLeader()
	{
		// Fetches the candidate menu and opens the leader-change selection window.
		StartCoroutine( CoMemberSelectExecFlow( m_NetLeaderMenu, m_NetLeaderChangeReq, "AlcWindow_ChangeLeader" ) );
	}

	//============================================================
	// 副盟主のボタンを押したら...
	//------------------------------------------------------------
	void TapSubleader()
	{
		// With no sub-leader, a member is picked and appointed. Otherwise the current sub-leader
		// dismissal is confirmed.
		if( m_SimData.subleader_exist == 0 ){
			StartCoroutine( CoMemberSelectExecFlow( m_NetSubleaderMenu, m_NetSubleaderSet, "AlcWindow_ChangeSubleader" ) );
		}else{
			StartCoroutine( CoSubleaderDismissalFlow() );
		}
	}
	//============================================================
	// 追放のボタンを押したら
	//------------------------------------------------------------
	void TapBanish()
	{
		StartCoroutine( CoMemberSelectExecFlow( m_NetMemberBanishMenu, m_NetMemberBanishExec, "AlcWindow_BanishMember" ) );
	}

	//============================================================
	// 募集状態のボタンを押したら
	//------------------------------------------------------------
	void TapRecruit()
	{
		StartCoroutine( CoRecruitState() );
	}

	//============================================================
	// 汎用処理
	//------------------------------------------------------------
	IEnumerator CoMemberSelectExecFlow( CNetMemberMenuRequest menuRequest, CNetMemberExeRequest execRequest, string prefabWindow )
	{
		// If the menu request fails, the flow stops silently.
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( menuRequest ) );
		if( menuRequest.IsError() == true ){
			yield break;
		}
		GameObject window = GameObject.Instantiate( ResourceManager.Load(PrefabPath+prefabWindow) ) as GameObject;
		if( window == null ){
			yield break;
		}
		SceneManager.AppendSceneRoot( window );
		AllianceManageWindowMemberSelectScript script = window.GetComponent<AllianceManageWindowMemberSelectScript>();
		// The window list is filled from the menu data fetched above.
		script.Init( menuRequest.GetMenuData() );
		// 選択が行われるまで待つ
		while( script.Status == AllianceWindowBaseScript.STATUS.NONE ){
			yield return 0;
		}
		AllianceWindowBaseScript.STATUS result = script.Status;
		int selected_use_id = -1;
		// The list item nearest the list's current position is taken as the selection. It is read
		// before the window is destroyed, and the id stays -1 if there is none.
		IUIListObject selected = script.m_List.GetNearestItem();
		if( selected != null ){
			AllianceManageItemMemberScript member = selected.gameObject.GetComponent<AllianceManageItemMemberScript>();
			selected_use_id = member.m_SIMData.user_id;
		}
		// タッチが終わったらパネルを消す
		Destroy( window );
		switch( result ){
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
			// キャンセルだったら終わり
			yield break;
		}
		// Without a selected member, nothing is sent even when the dialog was confirmed.
		if( selected_use_id < 0 ){
			yield break;
		}

		// 選択されていたら
		execRequest.Init( selected_use_id );
		// A successful exec request is followed by a full reload.
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( execRequest ) );
		if( execRequest.IsError() == true ){
			yield break;
		}
		// 修正したので再リクエストを発行して、リストを更新
		yield return StartCoroutine( CoRestart() );
	}

	//============================================================
	IEnumerator CoRecruitState()
	{
// 募集状態選択ダイアログ
		GameObject window = GameObject.Instantiate( ResourceManager.Load(PrefabPath+"AlcWindow_StateRecruitment") ) as GameObject;
		if( window == null ){
			yield break;
		}
		SceneManager.AppendSceneRoot( window );
		AllianceManageWindowRecruitmentScript script = window.GetComponent<AllianceManageWindowRecruitmentScript>();
// ダイアログの結果
		while( script.Status == AllianceManageWindowRecruitmentScript.STATUS.NONE ){
			yield return 0;
		}
		AllianceManageWindowRecruitmentScript.STATUS result = script.Status;
		// タッチが終わったらパネルを消す
		Destroy( window );
		// Maps the dialog result to a flag: RECRUITMENT is 1, REJECTION is 2, WAIT is 0 and
		// WAIT_INVITATION is 3. CLOSE ends the flow, and any other status leaves 0.
		int flg = 0;
		switch( result ){
		case AllianceManageWindowRecruitmentScript.STATUS.CLOSE:
			yield break;
		case AllianceManageWindowRecruitmentScript.STATUS.RECRUITMENT:
			flg = 1;
			break;
		case AllianceManageWindowRecruitmentScript.STATUS.REJECTION:
			flg = 2;
			break;
		case AllianceManageWindowRecruitmentScript.STATUS.WAIT:
			flg = 0;
			break;
		case AllianceManageWindowRecruitmentScript.STATUS.WAIT_INVITATION:
			flg = 3;
			break;
		}
		// 選択がおなじならなにもしない
		if( m_SimData.recruit_flg == flg ){
			yield break;
		}
		// 選択されていたら
		m_NetRecruit.Init( flg );
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetRecruit ) );
		if( m_NetRecruit.IsError() == true ){
			yield break;
		}
// ラベルを書き換える
		m_SimData.recruit_flg = m_NetRecruit.ResponseData.data.recruit_flg;
		// The labels are refreshed from the recruit_flg in the server response, not from the local
		// flag, without a full reload.
		SetupRecruitStatement( m_SimData.recruit_flg );
	}

	//============================================================
	// 盟友関係のボタンを押したら
	//------------------------------------------------------------
	IEnumerator CoEstrangement()
	{
// 盟友関係解消の最終確認
		GameObject window = GameObject.Instantiate( ResourceManager.Load(PrefabPath+"AlcWindow_Estrangement") ) as GameObject;
		if( window == null ){
			yield break;
		}
		SceneManager.AppendSceneRoot( window );
		GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
		AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
		if( gWnd == null || script == null ){
			yield break;
		}
		// 選択が行われるまで待つ
		while( script.Status == AllianceWindowBaseScript.STATUS.NONE ){
			yield return 0;
		}
		AllianceWindowBaseScript.STATUS result = script.Status;
		// 選択が終わったらパネルを消す
		Destroy( window );
		// Any status other than CANCEL or CLOSE hands off to the app script's Estrangement. No
		// request is sent from this panel.
		switch( result ){
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
			// キャンセルだったら終わり
			yield break;
		}
		// 解消したら騎士団訪問に戻す
		m_AppScript.Estrangement();
	}
	//============================================================
	// 盟友関係のボタンを押したら
	//------------------------------------------------------------
	void TapEstrangement()
	{
		StartCoroutine( CoEstrangement() );
	}

	//============================================================
	IEnumerator CoSubleaderDismissalFlow()
	{
		// 副盟主解任の最終確認
		GameObject window = GameObject.Instantiate( ResourceManager.Load(PrefabPath+"AlcWindow_Confirm") ) as GameObject;
		if( window == null ){
			yield break;
		}
		SceneManager.AppendSceneRoot( window );
		GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
		AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
		if( gWnd == null || script == null ){
			yield break;
		}
		// The dialog shows a fixed text from the string table.
		gWnd.m_Text = MLTable.GetString( 343 ); //副盟主解任の指示が行われるのだ。変更するかどうかだ
		// 選択が行われるまで待つ
		while( script.Status == AllianceWindowBaseScript.STATUS.NONE ){
			yield return 0;
		}
		AllianceWindowBaseScript.STATUS result = script.Status;
		// タッチが終わったらパネルを消す
		Destroy( window );
		switch( result ){
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
			// キャンセルだったら終わり
			yield break;
		}
		// 処理
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetSubleaderClear ) );
		// The panel is reloaded after the clear request, so subleader_exist and the button text
		// are refreshed.
		yield return StartCoroutine( CoRestart() );
	}
}
