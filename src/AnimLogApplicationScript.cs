/*
 * Runs the animation log scene. Start shows the normal or the arena button set and registers a
 * back action. CoStart then fetches the battle detail if ReportContextScript lacks it, parses it
 * into the shared script, fills the header texts, sizes and builds the stage, and starts the
 * director. Replay, previous battle and next battle rerun that start path behind the m_bStarting
 * flag, which also disables the simple log button meanwhile. Leaving goes through WaitFadeOut,
 * which prefetches and loads another scene. Much of the state lives in static ReportContextScript
 * members: the current report, the detail, the page and the alliance mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("")]
public class AnimLogApplicationScript : MonoBehaviour
{
	/// <summary>
	/// Reused for direct requests, and replaced by the prefetch result when a prefetch was running.
	/// </summary>
	protected ReportNS.CNetBattleDetailRequest m_NetBattleDetailRequest = new ReportNS.CNetBattleDetailRequest();

	/***********************************************************
	 * アリーナ用
	 *	- アリーナ通常・決定戦・再戦・リンク先
	 *	  どのモードからアニメログに遷移したか
	 *	- 一般戦報ではどこからきてもANIMLOG
	 *	- リベンジ戦報ではリベンジボタン
	 *	- アライアンス戦報ではアライアンスリストに戻る
	 ***********************************************************/
	protected AppGlobal.ArenaTransition m_Mode;
	protected GameObject m_OuterUI;
	public UIManager m_UIManager;
	public AnimLogComponentsScript m_Components;
	public ReportBattleLogPlayerScript SimpleLogPlayer;
	public ShopNetAccessScript m_NetAccess;
	public UIButton m_NextBattleButton;
	public UIButton m_BeforeBattleButton;
	public GameObject m_BtnsNormal;
	public GameObject m_BtnsArena;
	public UIButton m_DuelButton;
	/// <summary>
	/// Alliance mode read once in Awake. The global flag is then cleared, and it is set back to
	/// this value only around prefetching and before leaving.
	/// </summary>
	bool m_AllianceMode;
	System.Action m_BackDlgt;
	/// <summary>
	/// True while a restart or battle switch runs; Restart, OtherStart and TapSimpleLog ignore taps
	/// meanwhile.
	/// </summary>
	bool	m_bStarting	= false;
	/// <summary>
	/// Divisor that turns the highest HC into a unit count in CoStart; zero or less falls back to
	/// the minimum of 10.
	/// </summary>
	public int m_MaxUnitNum = 20;

	void Awake()
	{
		m_AllianceMode = ReportContextScript.GetAllianceMode();
		ReportContextScript.SetAllianceMode( false ); // 経由したシーン用の対応
		
		ReportContextScript.SetDestroyFlg( true ); // 破棄フラグ立てる
	}
	void OnDestroy()
	{
		if (m_BackDlgt != null)
		{
			QuitManager.UnregisterBackDelegate(m_BackDlgt);
			m_BackDlgt = null;
		}
		
		ReportContextScript.OnSceneChange();
	}
	/// <summary>
	/// Returns the largest hc_before over the six attacker and six defender slots, skipping null
	/// slots and slots with id 0; with no filled slot it returns 0.
	/// </summary>
	int MaximumHC(SIM_ReportBattleDetail detail)
	{
		int hc = 0;
		if (detail.mons_a0 != null && detail.mons_a0.id != 0)
		{
			hc = Math.Max(detail.mons_a0.hc_before, hc);
		}
		if (detail.mons_a1 != null && detail.mons_a1.id != 0)
		{
			hc = Math.Max(detail.mons_a1.hc_before, hc);
		}
		if (detail.mons_a2 != null && detail.mons_a2.id != 0)
		{
			hc = Math.Max(detail.mons_a2.hc_before, hc);
		}
		if (detail.mons_a3 != null && detail.mons_a3.id != 0)
		{
			hc = Math.Max(detail.mons_a3.hc_before, hc);
		}
		if (detail.mons_a4 != null && detail.mons_a4.id != 0)
		{
			hc = Math.Max(detail.mons_a4.hc_before, hc);
		}
		if (detail.mons_a5 != null && detail.mons_a5.id != 0)
		{
			hc = Math.Max(detail.mons_a5.hc_before, hc);
		}
		if (detail.mons_d0 != null && detail.mons_d0.id != 0)
		{
			hc = Math.Max(detail.mons_d0.hc_before, hc);
		}
		if (detail.mons_d1 != null && detail.mons_d1.id != 0)
		{
			hc = Math.Max(detail.mons_d1.hc_before, hc);
		}
		if (detail.mons_d2 != null && detail.mons_d2.id != 0)
		{
			hc = Math.Max(detail.mons_d2.hc_before, hc);
		}
		if (detail.mons_d3 != null && detail.mons_d3.id != 0)
		{
			hc = Math.Max(detail.mons_d3.hc_before, hc);
		}
		if (detail.mons_d4 != null && detail.mons_d4.id != 0)
		{
			hc = Math.Max(detail.mons_d4.hc_before, hc);
		}
		if (detail.mons_d5 != null && detail.mons_d5.id != 0)
		{
			hc = Math.Max(detail.mons_d5.hc_before, hc);
		}
		return hc;
	}
	
	IEnumerator CoStart()
	{
		FadeManager.SetBlack();

		m_Components.Clear();

		// Property setup runs alongside the detail fetch and parsing, and is awaited only after
		// the fade-in.
		Coroutine PropertySetup = StartCoroutine(m_Components.m_Properties.Setup());

		if (ReportContextScript.m_Detail == null)
		{
			// アクセスが貧弱だったので高速化した際にstatic化した処理にしておいた。
			yield return StartCoroutine(CoAccessDetail());
			// When the fetch yields no detail the start stops here; on a request error
			// CoAccessDetail has already begun leaving through TapReturn.
			if (ReportContextScript.m_Detail == null) yield break;
		}
		
		IndicatorView.Start();

		if (m_UIManager) m_UIManager.LockInput();

		// The neighbour buttons are shown only when the detail links a previous or next report,
		// matching the null check in OtherStart.
		m_NextBattleButton.gameObject.SetActive(ReportContextScript.m_Detail.next_report != null);
		m_BeforeBattleButton.gameObject.SetActive(ReportContextScript.m_Detail.prev_report != null);

		AnimLog.Parser parser = new AnimLog.Parser();
		bool parse_result = parser.Parse(ReportContextScript.m_Detail, m_Components.m_Script);
		parser = null;
		// On a parse failure input is unlocked and the stage is left unbuilt.
		if (!parse_result)
		{
			if (m_UIManager) m_UIManager.UnlockInput();
			yield break;
		}

		if(ReportContextScript.Current != null && ReportContextScript.Current.battle != null)
		{
			m_Components.m_TextLocation.Text = ReportContextScript.Current.battle.defense.field_name;
			m_Components.m_TextAttack.Text = string.Format("{0}({1})", ReportContextScript.Current.battle.attack.user_name, ReportContextScript.Current.battle.attack.alliance_name);
			m_Components.m_TextDefense.Text = string.Format("{0}({1})", ReportContextScript.Current.battle.defense.user_name, ReportContextScript.Current.battle.defense.alliance_name);
		}
		else
		{
			m_Components.m_TextLocation.m_Text = string.Empty;
			m_Components.m_TextAttack.m_Text   = string.Empty;
			m_Components.m_TextDefense.m_Text  = string.Empty;
		}
		
		m_Components.m_TextActor.Text = string.Empty;
		m_Components.m_TextTurn.Text = "START UP";

		// Integer division: with m_MaxUnitNum 20, a highest HC of 500 gives 25 units, while 150
		// gives 7, which is raised to the minimum of 10.
		int unitCount = m_MaxUnitNum <= 0 ? 0 : (MaximumHC(ReportContextScript.m_Detail) / m_MaxUnitNum);
		m_Components.m_UnitCount = Math.Max(10, unitCount);
		m_Components.m_Stage.Init(ReportContextScript.m_Detail, m_Components.m_UnitCount);
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);
		// Waits for the property setup started at the top before music and director begin.
		yield return PropertySetup;
		BGMManager.Play(BGMManager.RequestID.BGM_012);
		m_Components.m_Director.Play();

		if (m_UIManager) m_UIManager.UnlockInput();
		IndicatorView.Stop();
		yield break;
	}

	bool IsArenaMode()
	{
		if( m_Mode == AppGlobal.ArenaTransition.Normal ) return false;
		else													 return true;
	}

	void SetSimpleLogBtnStatus( bool status )
	{
		// The simple log button is looked up by child name in whichever button set Start
		// activated.
		if(IsArenaMode()) {
			Transform obj = m_BtnsArena.transform.FindChild("Simple Log Button");
			if( obj != null )
			{
				CommonButton btn = obj.GetComponent<CommonButton>();
				if( btn != null ) btn.controlIsEnabled = status;
			}
		}
		else
		{
			Transform obj = m_BtnsNormal.transform.FindChild("Simple Log Button");
			if( obj != null )
			{
				CommonButton btn = obj.GetComponent<CommonButton>();
				if( btn != null ) btn.controlIsEnabled = status;
			}
		}
	}

	IEnumerator CoRestart()
	{
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		yield return StartCoroutine(CoStart());
	}

	IEnumerator CoMngRestart()
	{
		m_bStarting = true;
		SetSimpleLogBtnStatus( false );
		
		yield return StartCoroutine( CoRestart() );
		
		m_bStarting = false;
		SetSimpleLogBtnStatus( true );
	}
	
	void Restart()
	{
		if( m_bStarting ) return;	// 連打対策(_? ω ?_)
		
		StartCoroutine( CoMngRestart() );
	}
	
	IEnumerator WaitPrefetch()
	{
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY) yield return null;
		// 情報取得完了
		m_NetBattleDetailRequest = CReportBattlePrefetch.s_Result;
		CommonPrefetch.Reset();
	}

	IEnumerator CoAccessDetail()
	{
		// Without a current report the id sent is 0.
		int report_id = ReportContextScript.Current == null ? 0 : ReportContextScript.Current.report_id;
		
		// A prefetch that has already started takes precedence over a new request; with neither a
		// prefetch nor m_NetAccess, no request is made and the existing request object is checked.
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE)
		{
			yield return StartCoroutine(WaitPrefetch());
		}
		else
		if (m_NetAccess)
		{
			m_NetAccess.m_DumyAccess = false;	// reset
			
			m_NetBattleDetailRequest.Init(report_id, ReportContextScript.ListType(m_AllianceMode), ReportContextScript.Type);
			yield return StartCoroutine(m_NetAccess.Access(m_NetBattleDetailRequest));
		}
		// On error the scene is left through TapReturn and m_Detail stays as it was.
		if (m_NetBattleDetailRequest.IsError())
		{
			TapReturn();
			yield break;
		}
		
		ReportContextScript.Page = m_NetBattleDetailRequest.ResponseData.data.page;
		ReportContextScript.m_Detail = m_NetBattleDetailRequest.ResponseData.data;
	}
	
	 IEnumerator CoOtherStart()
	 {
		// The alliance mode is set only for the prefetch call and cleared again right after, as in
		// Awake.
		ReportContextScript.SetAllianceMode( m_AllianceMode );
		CNetworkPrefetch.instance.Prefetch( "AnimationLog" );
		ReportContextScript.SetAllianceMode( false );
		
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		
		AppGlobal.UnloadUnusedAssets();
			
		// ここでscniptを再取得させる。各アニメ等の処理はそのままで。
		yield return StartCoroutine(CoAccessDetail());	// ここで次の記事を再取得 or PageをみてLIST->DETAILを再取得
		yield return StartCoroutine(CoStart()); // ページと記事IDをみて真っ白状態まで初期化
	 }

	IEnumerator CoMngOtherStart()
	{
		m_bStarting = true;
		SetSimpleLogBtnStatus( false );
		
		yield return StartCoroutine( CoOtherStart() );
		
		m_bStarting = false;
		SetSimpleLogBtnStatus( true );
	}

	void OtherStart( SIM_ReportList.SIM_Report rep )
	{
		if( rep == null )  return;		// ぬるぽ対策(_? ω ?_)
		if( m_bStarting )  return;	// 連打対策(_? ω ?_)
		
		// Current is replaced before the coroutine starts, so CoAccessDetail requests the chosen
		// report.
		ReportContextScript.Current = rep;
		
		StartCoroutine( CoMngOtherStart() );
	}

	void Start()
	{
		AppGlobal.UnloadUnusedAssets();
		
		/***********************************************************
		 *  アリーナ用
		 ***********************************************************/
		m_Mode = AppGlobal.GetArenaTransition();
		
		// Each arena mode enables the duel button by its own open flag (debris raid also needs
		// m_HasDebris) and labels it from MLTable; unlisted modes fall back to the duel case.
		if( m_Mode != AppGlobal.ArenaTransition.Normal )
		{
			m_BtnsNormal.SetActive( false );
			m_BtnsArena.SetActive( true );
			
			switch( m_Mode )
			{
				case AppGlobal.ArenaTransition.Duel:
				default:
					m_DuelButton.controlIsEnabled = AppGlobal.ArenaDuelOpen;
					m_DuelButton.Text = MLTable.GetString( 1146 );
					break;
				case AppGlobal.ArenaTransition.Raid:
					m_DuelButton.controlIsEnabled = AppGlobal.ArenaRaidOpen;
					m_DuelButton.Text = MLTable.GetString( 1205 );
					break;
				case AppGlobal.ArenaTransition.DebrisRaid:
					m_DuelButton.controlIsEnabled = AppGlobal.ArenaDebrisRaidOpen && ReportContextScript.m_HasDebris;
					m_DuelButton.Text = MLTable.GetString( 1220 );
					break;
				case AppGlobal.ArenaTransition.Trial:
					m_DuelButton.controlIsEnabled = AppGlobal.ArenaTrialOpen;
					m_DuelButton.Text = MLTable.GetString( 1212 );
					break;
			}
			
			// In arena mode the back action goes to TapReport, otherwise to TapReturn; OnDestroy
			// unregisters it.
			m_BackDlgt = () => { TapReport(); };
			QuitManager.RegisterBackDelegate(m_BackDlgt);
		}
		else
		{
			m_BtnsNormal.SetActive( true );
			m_BtnsArena.SetActive( false );
			
			m_BackDlgt = () => { TapReturn(); };
			QuitManager.RegisterBackDelegate(m_BackDlgt);
		}

		StartCoroutine(CoStart());
	}

    private void TapMenu()
    {
		if (m_OuterUI != null) return;	// Window is already open.
		
		UICommon common = GetComponent<UICommon>();
		if (common) common.SendMessage("PushOtherButton");

		m_OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
		if (m_OuterUI == null) return;	// boot-up stop

	}


	IEnumerator WaitFadeOut(string next_scene)
	{
		// ロード中では木っ端微塵になる可能性があるので最優先しておく
		CNetworkPrefetch.instance.Prefetch(next_scene);
		
		// Input is locked for the fade and is not unlocked here, since the next scene loads
		// afterwards.
		if (m_UIManager) m_UIManager.LockInput();
		
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneTransitionScript.LoadLevel(next_scene);
	}

    private void TapReturn()
    {
		// Restores the alliance mode cleared in Awake and clears the destroy flag that Awake set,
		// then returns to ReportBattle.
		ReportContextScript.SetAllianceMode( m_AllianceMode );
		ReportContextScript.SetDestroyFlg( false );
		StartCoroutine(WaitFadeOut("ReportBattle"));
	}
	
    private void TapReplay()
    {
		Restart();
	}
	
	private void TapSimpleLog()
	{
		if( m_bStarting ) return;	// 連打対策(_? ω ?_)
		
		SimpleLogPlayer.Play( ReportContextScript.m_Detail );
	}
	
	private void TapBeforeBattle()
	{
		OtherStart( ReportContextScript.m_Detail.prev_report );
	}

	private void TapNextBattle()
	{
		OtherStart( ReportContextScript.m_Detail.next_report );
	}
	
	private void TapDuel()
	{
		AppGlobal.SetArenaTransition( m_Mode );
		
		// Maps the arena mode to its list scene; any unlisted mode goes to DuelList.
		String ScName = "";
		switch( m_Mode )
		{
		case AppGlobal.ArenaTransition.Duel:
		default:
			ScName = "DuelList";	// 決定戦
			break;
		case AppGlobal.ArenaTransition.Raid:
			ScName = "RaidList";	// レイド
			break;
		case AppGlobal.ArenaTransition.Trial:
			ScName = "TrialList";	// 試練
			break;
		case AppGlobal.ArenaTransition.DebrisRaid:
			ScName = "DebrisRaidList";	// 残骸ラッシュ
			break;
		}

		StartCoroutine(WaitFadeOut(ScName));
	}
	
	private void TapReport()
	{
		ReportContextScript.SetAllianceMode( m_AllianceMode );
		
		ReportContextScript.SetDestroyFlg( false ); // 破棄
		// Unlike TapReturn, this also stores the arena mode back into AppGlobal before loading
		// ReportBattle.
		AppGlobal.SetArenaTransition( m_Mode );
		StartCoroutine(WaitFadeOut("ReportBattle"));
	}
}
