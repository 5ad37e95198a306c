/*
 * Drives the screen that shows one battle report. Start chooses the normal or arena button set and
 * runs CoStart, which fades in after getting the battle detail: it either waits for a running
 * prefetch or sends its own request through NetAccess, and on error it goes to the city. Init then
 * fills the win/lose sprites, the player panels, the cards through CardControl and the text log,
 * and it sets the navigation buttons from the response. NetBattleDetailRequest holds the response
 * that the tap handlers read. Back-key handlers are stacked on QuitManager, and each push is
 * paired with an unregister and pop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ReportParseResult;
using static Report;
using ReportNS;

[AddComponentMenu("")]
public class ReportBattleApplicationScript : MonoBehaviour {
	/// <summary>
	/// Read from AppGlobal in Start. TapReturn, TapBattleScene and TapDuel write it back before
	/// leaving, so the next scene gets the same route.
	/// </summary>
	protected AppGlobal.ArenaTransition		m_Mode;			//	遷移ルート

	public ReportBattleLogPlayerScript		SimpleLogPlayer;
	public UIManager				uiManager;

	/// <summary>
	/// While this is set, TapMenu returns early. CloseWindow destroys the object and resets this to
	/// null.
	/// </summary>
	protected GameObject					OuterUI = null;

	public ShopNetAccessScript				NetAccess;

	public ReportTextAreaSystemScript		BattleReportTextArea;
	public UIStateToggleBtn					BattleInfoButton;

	public ReportBattleCardControlScript	CardControl;
	public ReportBattlePlayerInfoScript		AttackPlayerInfo;
	public ReportBattlePlayerInfoScript		DefensePlayerInfo;
	public PackedSprite						AttackWinLose;
	public PackedSprite						DefensekWinLose;
	public SystemText_SharedScript			m_AttackNameText;
	public SystemText_SharedScript			m_DefenseNameText;

	public UIButton							m_NextBattleButton;
	public UIButton							m_BeforeBattleButton;
	public UIButton							m_SimpleLogButton;
	public UIButton							m_AnimationLogButton;

	public GameObject						m_BtnsNormal;		// 通常遅延用ボタン群
	public GameObject						m_BtnsArena;		// アリーナ用ボタン群
	public UIButton							m_DuelButton;		//	デュエルリストボタン(アリーナのみ)

	public CommonButton						m_MenuBtn;			// メニューボタン

	/// <summary>
	/// WaitFadeOut uses this only when the next scene is "ReportBattle". Every other scene fades
	/// over 0.2 s.
	/// </summary>
	static float ReportFadeTime = 0.1f;

	/// <summary>
	/// Created here, but WaitPrefetch may replace it with the prefetched request. Init, the tap
	/// handlers and the navigation buttons all read its ResponseData.
	/// </summary>
	protected ReportNS.CNetBattleDetailRequest	NetBattleDetailRequest = new ReportNS.CNetBattleDetailRequest();

	/// <summary>
	/// True only while OnBackButton is registered on QuitManager. It keeps ClearBattleInfoBack from
	/// popping a level that was never pushed.
	/// </summary>
	bool	m_bBattleInfoBack = false;

	/// <summary>
	/// Captured in Awake before the context flag is cleared. It is used to build the list type for
	/// each detail request, and it is restored to the context when leaving through TapReturn or
	/// TapBattleScene.
	/// </summary>
	bool	m_AllianceMode;

	void Awake() {

		// The value must be read before SetAllianceMode(false) overwrites it. Otherwise the
		// previous scene's mode would be lost.
		m_AllianceMode = ReportContextScript.GetAllianceMode();
		ReportContextScript.SetAllianceMode(false);

		// TapReturn and TapBattleScene set this flag back to false before they leave.
		ReportContextScript.SetDestroyFlg(true);
	}

	void OnDestroy() {

		// The battle-info back level was pushed after the one from Start, so it is removed first
		// and the QuitManager stack unwinds in reverse order.
		ClearBattleInfoBack();

		QuitManager.UnregisterBackDelegate(TapReturn);
		QuitManager.PopBackDelegate();

		ReportContextScript.OnSceneChange();
	}

	/* 解析結果のセット */
	void	SetResult(SimReportBattleDetailResponse response) {

		// Without a text area there is nothing to fill, so the log is skipped entirely.
		if(BattleReportTextArea == null) {

			return;
		}

		BattleReportTextArea.Clear();

		// バトルレポート表示
		ReportParseResult.Parser rp = new ReportParseResult.Parser();
		ReportParseResult.ColorMessage[] colMsgs = rp.Parse(response.data);

		rp = null;

		// The area has already been cleared, so an empty parse leaves it blank, with no timestamp
		// header either.
		if(colMsgs == null || colMsgs.Length <= 0) {

			return;
		}

		// The header line has its [TIME_STAMP] placeholder replaced by the current report's
		// timestamp in medium date style.
		if(ReportContextScript.Current != null) {
			
			string line = MLTable.GetString(2124);
			line = line.Replace( "[TIME_STAMP]", BundleInfo.GetSystemDateTime0( ReportContextScript.Current.timestamp , BundleInfo.DateStyle.MEDIUM ) );
			BattleReportTextArea.AddLine( line ); 
		}

		// メッセージの先頭が白色でなければ字下げ対象
		for(int a = 0;a < colMsgs.Length;a++) {

			var clm = colMsgs[a];

			if(clm == null) {

				continue;
			}

			string msg = clm.message;

			// A white message is added as it is, and a message in any other color gets two leading
			// spaces. For example, "Hit" in red becomes "  Hit".
			if(clm.col != Color.white) {
				msg = "  " + msg;
			}

			BattleReportTextArea.AddLine(msg,clm.col);
		}

		// Scrolls back to the first line, so a report loaded through CoRestart does not open at
		// the previous scroll position.
		BattleReportTextArea.m_ScrollList.ScrollListTo(0);
	}

	/// <summary>
	/// Maps the result to an animation index: WIN is 0, LOSE is 1, DRAW is 2, and any other value
	/// is 0. It plays that animation and pauses it at once, so the sprite holds that frame.
	/// </summary>
	void	SetResult(PackedSprite sprite,Report.BTL_END_RESULT result) {

		int anim;

		switch(result) {

		case BTL_END_RESULT.WIN:
		default:
			anim = 0;
			break;

		case BTL_END_RESULT.LOSE:
			anim = 1;
			break;

		case BTL_END_RESULT.DRAW:
			anim = 2;
			break;
		}

		/* スプライトをオブジェクトをアクティブ状態で表示 */
		bool f = sprite.gameObject.activeSelf;

		sprite.gameObject.SetActive(true);

		sprite.PlayAnim(0,anim);
		sprite.PauseAnim();

		// Restores the earlier active state, so visibility is still decided by SetShowMode and not
		// by this setup.
		sprite.gameObject.SetActive(f);
	}

	/// <summary>
	/// The attack sprite shows the attack-side result, and the defense sprite shows the inverted
	/// one, so a WIN on one side appears as a LOSE on the other. A missing sprite is skipped.
	/// </summary>
	void	InitWinLoseSprite() {

		Report.BTL_END_RESULT	ResultSide = ReportContextScript.ResultAttackSide();


		if(AttackWinLose) {

			SetResult(AttackWinLose,ResultSide);
		}

		if(DefensekWinLose) {

			SetResult(DefensekWinLose,ReportContextScript.InvertResult(ResultSide));
		}
	}

	// プレイヤー情報
	void	InitPlayersInfo() {

		// With no current report, neither the panels nor the names are filled.
		if(ReportContextScript.Current != null) {

			if(AttackPlayerInfo) {

				AttackPlayerInfo.Setup(ReportContextScript.Current.battle.attack);
			}

			if(DefensePlayerInfo) {

				DefensePlayerInfo.Setup(ReportContextScript.Current.battle.defense);
			}

			m_AttackNameText.Text = ReportContextScript.Current.battle.attack.user_name;
			m_DefenseNameText.Text = ReportContextScript.Current.battle.defense.user_name;
		}
	}

	/// <summary>
	/// Order matters. Sprites and players come first, then the detail and page are stored in
	/// ReportContextScript, and then cards and text are built from the same response. The
	/// simple-log button is enabled only when battle_script is non-empty. Init ends in result mode,
	/// which also drops any battle-info back level left from the previous report after a restart.
	/// </summary>
	void Init() {

		InitWinLoseSprite();


		InitPlayersInfo();

		if(NetBattleDetailRequest != null) {

			ReportContextScript.m_Detail = NetBattleDetailRequest.ResponseData.data;

			ReportContextScript.Page = NetBattleDetailRequest.ResponseData.data.page;

			if(CardControl) {

				CardControl.Setup(NetBattleDetailRequest.ResponseData,ReportContextScript.ResultAttackSide());		// カード双方セットアップ
			}

			SetResult(NetBattleDetailRequest.ResponseData);

			if(NetBattleDetailRequest.ResponseData.data.battle_script.Length <= 0) {
			
				m_SimpleLogButton.controlIsEnabled = false;

			}else {

				m_SimpleLogButton.controlIsEnabled = true;
			}
		}

		// Each button is shown only when the response links to a neighbouring report.
		// TapNextBattle and TapBeforeBattle load that report.
		m_NextBattleButton.gameObject.SetActive(NetBattleDetailRequest.ResponseData.data.next_report != null);
		m_BeforeBattleButton.gameObject.SetActive(NetBattleDetailRequest.ResponseData.data.prev_report != null);

		// Sets the toggle to OFF first, so that its state matches the result mode that
		// ToggleBattleInfos(false) selects.
		BattleInfoButton.SetToggleState(BattleInfoButton.GetStateIndex("OFF"));

		ToggleBattleInfos(false);
	}

	//	データ有効なら代用
	IEnumerator	WaitPrefetch() {

		// Polls once per frame until the prefetch is no longer busy.
		while(CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY) {

			yield return null;
		}

		// Takes over the prefetched request as this screen's request, then resets the shared
		// prefetch state.
		NetBattleDetailRequest = CReportBattlePrefetch.s_Result;
		CommonPrefetch.Reset();
	}

	IEnumerator	CoStart() {

		// The screen starts black, so nothing shows until Init has filled it and BlackIn runs.
		FadeManager.SetBlack();


		int report_id;

		if(ReportContextScript.Current == null) {

			// Without a current report, id 0 is sent.
			report_id = 0;

		}else {

			report_id = ReportContextScript.Current.report_id;
		}

		// A prefetch that is not idle is waited for instead of sending a duplicate request. Only
		// an idle prefetch leads to a NetAccess request.
		if(CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE) {

			yield return StartCoroutine(WaitPrefetch());

		}else if(NetAccess) {

			NetBattleDetailRequest.Init(report_id,ReportContextScript.ListType(m_AllianceMode),ReportContextScript.Type);	//	リスト種別　ないよ

			yield return StartCoroutine(NetAccess.Access(NetBattleDetailRequest));
		}

		// On error the screen stays black and Init is never run; ToCity sends the city button
		// message instead.
		if(NetBattleDetailRequest.IsError()) {

			ToCity();

			yield break;
		}

		Init();

		// Input stays locked through the 0.2 s fade-in. In tutorial mode it stays locked another
		// 0.5 s, until just after CoTutorial is started.
		if(uiManager) {
			uiManager.LockInput();
		}

		BGMManager.Play(BGMManager.RequestID.BGM_010);	// リプレイ帰ってきたら戦闘BGM開始

		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);

		if (ReportContextScript.m_TutorialMode) {
			yield return new WaitForSeconds(0.5f);
			// The tutorial coroutine is not awaited, so input is unlocked while its window is
			// still up.
			StartCoroutine(CoTutorial());
		}

		if(uiManager) {
			uiManager.UnlockInput();
		}
	}

	// Use this for initialization
	void	Start() {

		// Makes TapReturn the back-key action for this screen. OnDestroy removes it.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapReturn);

		m_Mode = AppGlobal.GetArenaTransition();

		// Any mode other than None shows the arena buttons. The duel button's label and enabled
		// state come from the mode, and unknown modes take the Duel branch.
		if(m_Mode != AppGlobal.ArenaTransition.None) {

			m_BtnsNormal.SetActive(false);
			m_BtnsArena.SetActive(true);

			// デュエルかレイドかのラベル変更
			switch(m_Mode) {

			case AppGlobal.ArenaTransition.Duel:
			default:
				m_DuelButton.controlIsEnabled = AppGlobal.ArenaDuelOpen;
				m_DuelButton.Text = MLTable.GetString(1146);
				break;

			case AppGlobal.ArenaTransition.Raid:
				m_DuelButton.controlIsEnabled = AppGlobal.ArenaRaidOpen;
				m_DuelButton.Text = MLTable.GetString(1205);
				break;

			case AppGlobal.ArenaTransition.DebrisRaid:
				// Debris raid also needs ReportContextScript.m_HasDebris to be set before the
				// button is enabled.
				m_DuelButton.controlIsEnabled = AppGlobal.ArenaDebrisRaidOpen && ReportContextScript.m_HasDebris;
				m_DuelButton.Text = MLTable.GetString(1220);
				break;

			case AppGlobal.ArenaTransition.Trial:
				m_DuelButton.controlIsEnabled = AppGlobal.ArenaTrialOpen;
				m_DuelButton.Text = MLTable.GetString(1212);
				break;
			}

		}else {

			m_BtnsNormal.SetActive(true);
			m_BtnsArena.SetActive(false);

		}

		StartCoroutine(CoStart());
	}

	/// <summary>
	/// Reloads for the current report after ToOtherReport has changed it. It skips the fade, the
	/// prefetch check, the input lock and the BGM that CoStart handles.
	/// </summary>
	IEnumerator	CoRestart() {

		int report_id;

		if(ReportContextScript.Current == null) {

			report_id = 0;

		}else {

			report_id = ReportContextScript.Current.report_id;
		}

		if(NetAccess) {

			NetBattleDetailRequest.Init(report_id,ReportContextScript.ListType(m_AllianceMode),ReportContextScript.Type);	//	リスト種別　ないよ

			yield return StartCoroutine(NetAccess.Access(NetBattleDetailRequest));
		}

		if(NetBattleDetailRequest.IsError()) {

			ToCity();

			yield break;
		}

		Init();
	}

	void Restart() {

		StartCoroutine(CoRestart());
	}


	/* ページ変更ボタン */

	void TapMenu() {

		// Ignored while a tracked window is open.
		if(OuterUI != null) {

			return;
		}

		UICommon cm = GetComponent<UICommon>();

		if(cm) {

			cm.SendMessage("PushOtherButton");

			if(ReportContextScript.m_TutorialMode) {
				cm.SetTutorialArrow(10);
			}
		}

		OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
	}

	/// <summary>
	/// The next scene's prefetch starts before the fade, so it runs during it. Input is then
	/// locked, the screen fades to black, and the scene loads once the fade time has passed. For
	/// example, "Report" waits 0.2 s and "ReportBattle" waits 0.1 s.
	/// </summary>
	IEnumerator	WaitFadeOut(string next_scene, bool doPrefetch = true)
	{
		if (doPrefetch)
		{
			CNetworkPrefetch.instance.Prefetch(next_scene);
		}
		if(uiManager) {
			uiManager.LockInput();
		}

		// 戦闘閲覧のみフェードの挙動違う
		float fadetime = 0.2f;
		if(next_scene == "ReportBattle")
			fadetime = ReportFadeTime;
		FadeManager.BlackOut(fadetime);
		yield return new WaitForSeconds(fadetime);
		SceneTransitionScript.LoadLevel(next_scene);
	}
	
	/// <summary>
	/// Registered as the back-key action in Start. Before returning to "Report" it hands back the
	/// alliance mode, the destroy flag and the arena route.
	/// </summary>
	void	TapReturn() {//front

		ReportContextScript.SetAllianceMode(m_AllianceMode);
		ReportContextScript.SetDestroyFlg(false);

		AppGlobal.SetArenaTransition(m_Mode);

		StartCoroutine(WaitFadeOut("Report"));
	}

	void	TapReport() {//report

		TapReturn();
	}

	void	TapSimpleLog() {

		if(NetBattleDetailRequest.ResponseData.data.battle_script.Length <= 0) {

			return;
		}

		SimpleLogPlayer.Play(NetBattleDetailRequest.ResponseData.data);
	}

	/// <summary>
	/// Hands back the same context as TapReturn, but goes to "AnimationLog" without prefetching it.
	/// </summary>
	void	TapBattleScene() {//on

		ReportContextScript.SetAllianceMode(m_AllianceMode);
		ReportContextScript.SetDestroyFlg(false);

		AppGlobal.SetArenaTransition(m_Mode);

		StartCoroutine(WaitFadeOut("AnimationLog", false));
	}

	/// <summary>
	/// Each arena mode goes to its own list scene, and any other mode falls back to "DuelList".
	/// </summary>
	void	TapDuel() {//on

		AppGlobal.SetArenaTransition(m_Mode);

		string sceneStr;
		switch(m_Mode)
		{
			case AppGlobal.ArenaTransition.Duel:	sceneStr = "DuelList";		break;
			case AppGlobal.ArenaTransition.Raid:	sceneStr = "RaidList";		break;
			case AppGlobal.ArenaTransition.Trial:	sceneStr = "TrialList";		break;
			case AppGlobal.ArenaTransition.DebrisRaid:	sceneStr = "DebrisRaidList";		break;
			default:								sceneStr = "DuelList";		break;
		}

		StartCoroutine(WaitFadeOut(sceneStr));
	}

	// 戦闘情報
	void	ToggleBattleInfos(bool show) {

		SetShowMode(show ? SHOWMODE.UNITINFO : SHOWMODE.RESULT);
	}

	/// <summary>
	/// Pushes a new back level, so the back key first leaves the unit-info view instead of leaving
	/// the screen.
	/// </summary>
	void	SetBattleInfoBack() {

		m_bBattleInfoBack = true;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(OnBackButton);
	}

	void	ClearBattleInfoBack() {

		// Pops only if SetBattleInfoBack pushed, so calls from result mode and from OnDestroy stay
		// balanced.
		if(m_bBattleInfoBack) {

			m_bBattleInfoBack = false;
			QuitManager.UnregisterBackDelegate(OnBackButton);
			QuitManager.PopBackDelegate();
		}
	}

		/// <summary>
		/// Flips the toggle so that TapBattleInfo reads the new state. From ON this switches to
		/// result mode, which also removes this handler.
		/// </summary>
		void	OnBackButton() {

		// 戦闘表示オフ
		BattleInfoButton.ToggleState();
		TapBattleInfo();
	}

	/// <summary>
	/// Every mode is passed to the cards. Only RESULT and UNITINFO also swap the player panels and
	/// win/lose sprites and add or remove the battle-info back level.
	/// </summary>
	void	SetShowMode(ReportNS.SHOWMODE mode) {

		CardControl.SetShowMode(mode);

		if(mode == SHOWMODE.RESULT) {

			ClearBattleInfoBack();
			BattleInfoButton.SetToggleState("OFF");
			AttackPlayerInfo.gameObject.SetActive(false);
			DefensePlayerInfo.gameObject.SetActive(false);
			AttackWinLose.gameObject.SetActive(true);
			DefensekWinLose.gameObject.SetActive(true);

		}else if(mode == SHOWMODE.UNITINFO) {

			SetBattleInfoBack();
			BattleInfoButton.SetToggleState("ON");
			AttackPlayerInfo.gameObject.SetActive(true);
			DefensePlayerInfo.gameObject.SetActive(true);
			AttackWinLose.gameObject.SetActive(false);
			DefensekWinLose.gameObject.SetActive(false);
		}
	}

	void	TapBattleInfo() {

		// Reads the toggle's state after the tap: ON shows unit info, and any other state shows
		// the result.
		if(BattleInfoButton.StateNum == BattleInfoButton.GetStateIndex("ON")) {

			ToggleBattleInfos(true);

		}else {

			ToggleBattleInfos(false);
		}
	}

	void	TapBeforeBattle() {
		ToOtherReport(NetBattleDetailRequest.ResponseData.data.prev_report);
	}

	void	TapNextBattle() {
		ToOtherReport(NetBattleDetailRequest.ResponseData.data.next_report);
	}

	// プレイヤー情報
	void	TapAttackPlayer() {
		// Each of these six handlers passes the attacker or defender of the current report to the
		// matching navigation method.
		ToPlayer(ReportContextScript.Current.battle.attack);
	}

	void	TapAttackAlliance() {
		ToAlliance(ReportContextScript.Current.battle.attack);
	}

	void	TapAttackLocation() {
		ToLocation(ReportContextScript.Current.battle.attack);
	}

	void	TapDefensePlayer() {
		ToPlayer(ReportContextScript.Current.battle.defense);
	}

	void	TapDefenseAlliance() {
		ToAlliance(ReportContextScript.Current.battle.defense);
	}

	void	TapDefenseLocation() {
		ToLocation(ReportContextScript.Current.battle.defense);
	}

	void	ToPlayer(SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player) {

		// An id of 0 or less means there is no player to open, so nothing happens.
		if(player.user_id <= 0) {

			return;
		}

		AppGlobal.SetUserIDForProfile(player.user_id);
		StartCoroutine(WaitFadeOut("ProfileTop"));
	}

	void	ToAlliance(SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player) {

		// An alliance id of 0 or less is ignored. Otherwise the id is stored along with "Report"
		// before the AllianceBoot scene loads.
		if(player.alliance_id <= 0) {

			return;
		}

		AppGlobal.SetAllianceID(player.alliance_id,"Report");
		StartCoroutine(WaitFadeOut("AllianceBoot"));
	}

	/// <summary>
	/// Converts the player's lx and ly into a map field id for AppGlobal.fieldJumpID, locks input
	/// and sends PushMapButton. Without a UICommon it does nothing.
	/// </summary>
	void	ToLocation(SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player) {

		UICommon ui = GetComponent<UICommon>();

		if(ui) {

			int map_id = ServerUtility.GetMapFieldId(player.lx,player.ly);
			AppGlobal.fieldJumpID = map_id;

			if(uiManager) {
				uiManager.LockInput();
			}

			ui.SendMessage("PushMapButton");
		}
	}

	void	ToOtherReport(SIM_ReportList.SIM_Report rep) {

		// A null report means there is no neighbour, so the current one stays.
		if(rep == null) {

			return;
		}

		// CoRestart takes its report id from Current, so Current must be set before Restart runs.
		ReportContextScript.Current = rep;

		Restart();
	}

	void ToCity() {

		UICommon ui = GetComponent<UICommon>();

		if(ui) {

			ui.SendMessage("PushCityButton");
		}
	}

	void CloseWindow() {
		if (OuterUI)
		{
			Destroy(OuterUI);
			OuterUI = null;
		}
	}
	#region チュートリアル関連
	/// <summary>
	/// Set by the OK, cancel and close buttons and by the back key. CoTutorial polls it every
	/// frame.
	/// </summary>
	bool m_bTapWindow = false;
	void TapTutorialWindow() {
		m_bTapWindow = true;
	}
	/// <summary>
	/// Shows a tutorial window and waits until it is dismissed. The back key is routed to the same
	/// handler through a pushed QuitManager level. After the window is destroyed, it waits 0.25 s
	/// and points the tutorial arrow at the menu button.
	/// </summary>
	IEnumerator CoTutorial() {
		m_bTapWindow = false;
		GameObject genericWindow = Instantiate(ResourceManager.Load("Window/GenericWindow")) as GameObject;
		SceneManager.AppendSceneRoot(genericWindow);
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapTutorialWindow);
		Vector3 pos = Vector3.zero;
		// z is set to -2 for the window's position.
		pos.z = -2.0f;
		genericWindow.transform.position = pos;
		GenericWindow gwnd = genericWindow.GetComponent<GenericWindow>();
		gwnd.m_WindowSize = new Vector2(640f,320f);
		gwnd.m_IsBgPlate = true;
		gwnd.m_Text = MLTable.GetString(318);
		gwnd.m_OkButton.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
		gwnd.m_OkButton.GetComponent<UIButton>().methodToInvoke = "TapTutorialWindow";
		gwnd.m_CancelButton.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
		gwnd.m_CancelButton.GetComponent<UIButton>().methodToInvoke = "TapTutorialWindow";
		gwnd.m_CloseButtonObject.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
		gwnd.m_CloseButtonObject.GetComponent<UIButton>().methodToInvoke = "TapTutorialWindow";
		// Clears the window's close-button flag. Dismissal goes through the OK or cancel button or
		// the back key.
		gwnd.m_IsCloseButton = false;
		while(m_bTapWindow == false) {
			yield return null;
		}
		QuitManager.UnregisterBackDelegate(TapTutorialWindow);
		QuitManager.PopBackDelegate();
		GameObject.Destroy(genericWindow);
		genericWindow = null;

		yield return new WaitForSeconds(0.25f);
		m_MenuBtn.SetTutorialArrow();
	}
	#endregion
}
