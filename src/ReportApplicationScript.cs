/*
 * Shows battle reports one page at a time, in either a normal mode (personal or alliance list) or
 * an arena mode, picked in Start from AppGlobal.GetArenaTransition. Start points the shared scroll
 * list, arrow slider and page label at that mode's widgets, and CoStart then loads the first page
 * through AccessPage. AccessPage clears the list, sends or collects a CNetUserListRequest,
 * relabels the tabs with unread counts and builds rows through InitItems. Tab, paging and search
 * taps all go back through AccessPage, while row taps open a popup or store context in
 * ReportContextScript and fade to another scene. m_OuterUI holds the open popup and m_bSearchLock
 * stops search windows from stacking.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ReportNS;

[AddComponentMenu("")]
public class ReportApplicationScript : MonoBehaviour
{
	// モード
	public enum MODE : byte
	{
		NORMAL,	// 通常
		ARENA,	// アリーナ
		MAX
	}

	// 一覧の種類
	public enum LIST_TYPE
	{
		/// <summary>
		/// Each value reuses the request's list-type constant, so a LIST_TYPE can be cast straight
		/// to the int that AccessPage and SetCurrentListType take.
		/// </summary>
		PERSONAL = ReportNS.CNetUserListRequest.NORMAL,
		ALLIANCE = ReportNS.CNetUserListRequest.ALLIANCE,
	}

	/// <summary>
	/// Set once in Start and read by nearly every handler to decide between the normal tabs and the
	/// arena tabs, so it must be assigned before CoStart runs.
	/// </summary>
	protected MODE m_Mode = MODE.NORMAL;

	public GameObject m_NormalList = null;
	public GameObject m_ArenaList = null;

	// プレハブ
	public GameObject m_PrefabReport = null;

	// 通常スクロールボックス
	public UIScrollList m_NormalScrollList = null;
	// アリーナスクロールボックス
	public UIScrollList m_ArenaScrollList = null;

	// (通常)矢印スライダー
	public ArrowSliderScript m_NormalArrowSlider = null;
	// (アリーナ)矢印スライダー
	public ArrowSliderScript m_ArenaArrowSlider = null;

	/// <summary>
	/// Start points this at either m_NormalScrollList or m_ArenaScrollList, and every list
	/// operation later goes through it, so it stays null until Start has run.
	/// </summary>
	private UIScrollList m_ScrollList;					// スクロールボックス
	private ArrowSliderScript m_ArrowSlider = null;		// 矢印スライダー

	// タブ(全て)
	public UIRadioBtn m_TabAll = null;
	// タブ(攻撃)
	public UIRadioBtn m_TabAttack = null;
	// タブ(防衛)
	public UIRadioBtn m_TabDefense = null;
	// タブ(その他)
	public UIRadioBtn m_TabOther = null;

	// タブ(デュエル)
	public UIRadioBtn m_TabArenaDuel = null;
	// タブ(レイド)
	public UIRadioBtn m_TabArenaRaid = null;
	// タブ(資源レイド)
	public UIRadioBtn m_TabArenaDebrisRaid = null;
	// タブ(タクティカルエクサミネーション)
	public UIRadioBtn m_TabArenaTrial = null;

	public UIManager m_uiManager = null;

	/// <summary>
	/// Reused for every page load, with Init called on it each time. WaitPrefetch can also replace
	/// it with a prefetched result, so other code should not hold on to a reference to it.
	/// </summary>
	protected ReportNS.CNetUserListRequest m_NetUserListRequest = new ReportNS.CNetUserListRequest();
	protected ReportNS.CNetUserLookRequest m_NetUserLookRequest = new ReportNS.CNetUserLookRequest();
	protected ReportNS.CNetAllianceLookRequest m_NetAllianceLookRequest = new ReportNS.CNetAllianceLookRequest();
	protected GameObject m_OuterUI = null;

	/// <summary>
	/// Start sets this to the alliance or the user look request, and CoCallOtherWindow uses it to
	/// tell the server that a report was read.
	/// </summary>
	protected CNetUserLookRequest m_UseLookRequest = null;

	// レポートアイテム
	protected List<GameObject> m_ReportItems = new List<GameObject>();
	// レポートデータ
	protected List<ReportDataAdapter> m_ReportList = new List<ReportDataAdapter>();
	// アリーナ未読数
	protected CNetArenaNoReadNum m_ArenaNoReadNum = null;

	public ShopNetAccessScript m_NetAccess = null;

	// 戻る
	public UIButton m_BtnReturn = null;
	public UIButton m_BtnReturnArena = null;
	// (アリーナ)デュエル
	public UIButton m_BtnDuel = null;
	// (アリーナ)レイド
	public UIButton m_BtnRaid = null;
	// (アリーナ)資源レイド
	public UIButton m_BtnDebrisRaid = null;
	// (アリーナ)タクティカルエクサミネーション
	public UIButton m_BtnTrial = null;
	// リポート
	public UIButton m_BtnReport = null;
	// アライアンスログ
	public UIButton m_BtnAllianceLog = null;

	// 通常ページ
	public SpriteText m_NormalPageNumber = null;
	// アリーナページ
	public SpriteText m_ArenaPageNumber = null;
	// スクロールページ
	private SpriteText m_PageNumber = null;
	// 現在ページ
	protected int m_CurrentPage = 0;
	// 二次受け
	public int m_DebugAllianceID = -1;
	/// <summary>
	/// Copied from ReportContextScript in Awake, before the context flag is reset, and passed to
	/// ReportContextScript.ListType to tell the alliance list from the personal list.
	/// </summary>
	private bool m_AllianceMode = false;
	// 最大ページ
	protected int m_TotalPage = 0;

	// レポート検索
	public UIButton m_BtnSearch = null;

	// タイトル
	public GameObject m_TitleBG = null;
	public SpriteText m_TitleText = null;
	// マークテキスト
	public SpriteText m_NoItemText = null;

	// チュートリアル関連
	private GameObject m_TutorialArrow = null;
	/// <summary>
	/// These five filter fields are sent with every list request in AccessPage. CoSearch sets them,
	/// and AccessPage resets all of them to zero or empty when a request fails.
	/// </summary>
	private int m_FilterNameType = 0;
	private string m_FilterName = string.Empty;
	private int m_FilterCoordType = 0;
	private int m_FilterCoordX = 0;
	private int m_FilterCoordY = 0;

	/// <summary>
	/// ShowMessage is the state before the tutorial message has been closed; CoTutorial moves the
	/// state to IndicateTap once the message window is gone.
	/// </summary>
	private enum TutorialState
	{
		ShowMessage = 0,
		IndicateTap,

		Initial = ShowMessage,
	}
	private TutorialState m_TutorialState = TutorialState.Initial;

	private bool	m_bTapWindow = false;		//!< 二重タップ防止
	private bool	m_bSearchLock = false;		//!< 開いてる間はロック

	// Awake
	void Awake()
	{
		// リストを作るまえにアライアンスモードを取得しておく
		m_AllianceMode = ReportContextScript.GetAllianceMode();
		// AllianceRebootからPUSHされたままなので書き換えておく必要あり
		ReportContextScript.SetAllianceMode(false);

		// Reportに来た時のDestory制御を着けておく。
		ReportContextScript.SetDestroyFlg(true);
	}

	// 破棄する
	void OnDestroy()
	{
		// 戻るボタンを取る
		QuitManager.UnregisterBackDelegate(TapReturn);

		ReportContextScript.OnSceneChange();
	}

	// 現在選択しているリストタイプを取得する
	private int GetCurrentListType()
	{
		// The first tab whose Value is true wins. In normal mode, no set flag at all means the All
		// tab (NORMAL); in arena mode, no Duel, Raid or DebrisRaid flag means TRIAL.
		if (m_Mode == MODE.NORMAL)
		{
			// 通常
			if (m_TabAttack.Value)
			{
				return ReportNS.CNetUserListRequest.ATTACK;			// 攻撃
			}
			else if (m_TabDefense.Value)
			{
				return ReportNS.CNetUserListRequest.DEFENSE;		// 防衛
			}
			else if (m_TabOther.Value)
			{
				return ReportNS.CNetUserListRequest.NORMAL_OTHERS;	// その他
			}
			else
			{
				return ReportNS.CNetUserListRequest.NORMAL;			// 通常
			}
		}
		else
		{
			// アリーナ
			if (m_TabArenaDuel.Value)
			{
				return ReportNS.CNetUserListRequest.DUEL;			// デュエル
			}
			else if (m_TabArenaRaid.Value)
			{
				return ReportNS.CNetUserListRequest.RAID;			// レイド
			}
			else if (m_TabArenaDebrisRaid.Value)
			{
				return ReportNS.CNetUserListRequest.DEBRIS_RAID;	// 資源レイド
			}
			else
			{
				return ReportNS.CNetUserListRequest.TRIAL;			// タクティカルエクサミネーション
			}
		}
	}

	// [PUSH]されたタブを戻す
	private void SetCurrentListType(int type)
	{
		// Sets exactly one tab of the active mode and clears the others. Any unknown type falls
		// into the default label, which sits with NORMAL or with the duel types, so an unexpected
		// type shows the All tab or the Duel tab.
		if (m_Mode == MODE.NORMAL)
		{
			// 通常
			switch ( type )
			{
				default:
				case ReportNS.CNetUserListRequest.NORMAL:			// 通常
					m_TabAll.Value = true;
					m_TabAttack.Value = false;
					m_TabDefense.Value = false;
					m_TabOther.Value = false;
					break;
				case ReportNS.CNetUserListRequest.ATTACK:			// 攻撃
					m_TabAll.Value = false;
					m_TabAttack.Value = true;
					m_TabDefense.Value = false;
					m_TabOther.Value = false;
					break;
				case ReportNS.CNetUserListRequest.DEFENSE:			// 防衛
					m_TabAll.Value = false;
					m_TabAttack.Value = false;
					m_TabDefense.Value = true;
					m_TabOther.Value = false;
					break;
				case ReportNS.CNetUserListRequest.NORMAL_OTHERS:	// その他
					m_TabAll.Value = false;
					m_TabAttack.Value = false;
					m_TabDefense.Value = false;
					m_TabOther.Value = true;
					break;
			}
		}
		else
		{
			// アリーナ
			switch ( type )
			{
				default:
				case ReportNS.CNetUserListRequest.ARENA_DUEL:		// デュエル
				case ReportNS.CNetUserListRequest.DUEL:				// デュエル
					m_TabArenaDuel.Value = true;
					m_TabArenaRaid.Value = false;
					m_TabArenaTrial.Value = false;
					m_TabArenaDebrisRaid.Value = false;
					break;
				case ReportNS.CNetUserListRequest.RAID:				// レイド
					m_TabArenaRaid.Value = true;
					m_TabArenaDuel.Value = false;
					m_TabArenaTrial.Value = false;
					m_TabArenaDebrisRaid.Value = false;
					break;
				case ReportNS.CNetUserListRequest.DEBRIS_RAID:		// 資源レイド
					m_TabArenaDebrisRaid.Value = true;
					m_TabArenaRaid.Value = false;
					m_TabArenaDuel.Value = false;
					m_TabArenaTrial.Value = false;
					break;
				case ReportNS.CNetUserListRequest.TRIAL:			// タクティカルエクスタミネーション
					m_TabArenaDuel.Value = false;
					m_TabArenaRaid.Value = false;
					m_TabArenaTrial.Value = true;
					m_TabArenaDebrisRaid.Value = false;
					break;
			}
		}
	}

	// Itemを初期化する
	private IEnumerator InitItems()
	{
		// PrevRead is the row that matches the report the user last opened, and tutorialReport is
		// the first row whose report is an attack win or a defense loss; both stay null when no
		// row matches.
		GameObject PrevRead = null;
		GameObject tutorialReport = null;

		m_NoItemText.gameObject.SetActive( false );

		// The empty-list message appears only in normal mode, and its wording depends on whether
		// the alliance list is showing; an empty arena list shows nothing.
		if( m_ReportList.Count <= 0 ) {
			if( m_Mode == MODE.NORMAL ) {
				m_NoItemText.gameObject.SetActive( true );

				if( ReportContextScript.ListType( m_AllianceMode ) == CNetUserListRequest.ALLIANCE ) {
					m_NoItemText.Text = MLTable.GetString( ML.String.REPORT_NO_ALLIANCE_REPORT );
				} else {
					m_NoItemText.Text = MLTable.GetString( ML.String.REPORT_NO_REPORT );
				}
			}
		}

		for (int i = 0; i < m_ReportList.Count; ++i)
		{
			GameObject newInstance = Instantiate(m_PrefabReport) as GameObject;
			// If instantiation fails that row is skipped, so m_ReportItems can end up shorter than
			// m_ReportList.
			if ( newInstance == null )
			{
				continue;
			}

			newInstance.SetActive(true);

			ReportListItemScript script = newInstance.GetComponentInChildren<ReportListItemScript>();

			// Hands the row its data and the three tap callbacks, which is how TapReport,
			// TapLocation and TapItemSearch later get the ReportDataAdapter of the tapped row.
			script.Set( m_ReportList[i], TapReport, TapLocation, TapItemSearch, m_Mode );

			if ( tutorialReport == null )
			{
				if ( script.m_SimReport.GetReportType() == SIM_ReportList.SIM_Report.ReportType.TYPE_ATTACK_WIN
				  || script.m_SimReport.GetReportType() == SIM_ReportList.SIM_Report.ReportType.TYPE_DEFENSE_LOSE )
				{
					tutorialReport = newInstance;
				}
			}

			// リストに追加
			m_ReportItems.Add(newInstance);

			// Clearing Current after the first match means the scroll-to-row only happens on the
			// first build after coming back from a report, not on later page loads.
			if (ReportContextScript.Current != null)
			{
				if (script.m_SimReport.m_SimReport.report_id == ReportContextScript.Current.report_id)
				{
					PrevRead = newInstance;
					ReportContextScript.Current = null;
				}
			}
		}

		if ( ReportContextScript.m_TutorialMode && tutorialReport != null )
		{
			// The arrow sits half the row's clipping height above the row's centre and slightly in
			// front of it (z -0.2), as a child of the row so it scrolls with it.
			Vector3 arrowPos = Vector3.zero;
			arrowPos.y = tutorialReport.GetComponent<UIListItemContainer>().ClippingRect.height / 2;
			arrowPos.z = -0.2f;

			m_TutorialArrow = Instantiate( ResourceManager.Load( "SIM/UI/TutorialArrow" ) ) as GameObject;
			m_TutorialArrow.transform.parent = tutorialReport.transform;
			m_TutorialArrow.transform.localPosition = arrowPos;

			// Once the message has been closed (IndicateTap), the arrow stays visible and the
			// reference is dropped so CoTutorial won't touch it. Before that it is made fully
			// transparent, and CoTutorial turns it white after the message window closes.
			if ( m_TutorialState == TutorialState.IndicateTap )
			{
				m_TutorialArrow = null;
			}
			else
			{
				m_TutorialArrow.GetComponentInChildren<SimpleSprite>().Color = Color.clear;
			}
		}

		// 全削除
		m_ScrollList.ClearList(false);

		// 追加
		for (int i = 0; i < m_ReportItems.Count; ++i)
		{
			GameObject listitem = m_ReportItems[i];
			m_ScrollList.AddItem(listitem);
		}

		// ボタンの調整
		m_ArrowSlider.AdjustSlider();

		// 前回、既読したレポートのコンテナを取得
		if (PrevRead != null)
		{
			var container = PrevRead.GetComponent<UIListItemContainer>();
			if ( container !=  null)
			{
				// 一番下にもってくる
 				m_ScrollList.ScrollToItem(container, 0f);
			}
		}

		yield break;
	}

	// リストを空にする
	private void Clear()
	{
		// Clears the scroll list, the data adapters and the row objects. Each row is destroyed
		// because InitItems builds new instances on every page load instead of reusing them.
		m_ScrollList.ClearList(false);

		m_ReportList.Clear();

		for (int a = 0; a < m_ReportItems.Count; a++)
		{
			// 再生成しているのでデストロイ
			if (m_ReportItems[a] != null)
			{
				Destroy(m_ReportItems[a].gameObject);
				m_ReportItems[a] = null;
			}
		}
		m_ReportItems.Clear();
	}

	private IEnumerator WaitPrefetch()
	{
		// Polls once per frame until the prefetch is no longer BUSY, then takes the prefetched
		// list as the current request and resets the prefetch so that later page loads send their
		// own requests.
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return null;
		}
		m_NetUserListRequest = CReportPrefetch.s_Result;
		CommonPrefetch.Reset();
	}

	// 指定タイプのリストを取得する
	private IEnumerator AccessPage(int type, int number)
	{
		// Without a network accessor nothing is cleared or loaded, so the list shown before stays
		// on screen.
		if ( m_NetAccess == null )
		{
			yield break;
		}

		// 一掃
		Clear();
		// A prefetch that is running or finished (any mode other than IDLE) is used instead of a
		// new request; in that case type, number and the filters passed to this coroutine are not
		// sent.
		if ( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE )
		{
			yield return StartCoroutine(WaitPrefetch());
		}
		else
		{
			m_NetUserListRequest.Init(type, number, m_FilterNameType, m_FilterName, m_FilterCoordType, m_FilterCoordX, m_FilterCoordY);
			yield return StartCoroutine(m_NetAccess.Access(m_NetUserListRequest));
		}

		// NetworkErrorなら何もせず終わる
		if (m_NetUserListRequest.IsError())
		{
			// On a network error the search filters are dropped so that the next load is
			// unfiltered, and the list stays empty because Clear already ran.
			m_FilterNameType = 0;
			m_FilterName = string.Empty;
			m_FilterCoordType = 0;
			m_FilterCoordX = 0;
			m_FilterCoordY = 0;
			yield break;
		}

		// The tutorial flag is rewritten on every successful load, so InitItems and CoStart always
		// see the value from the latest server response.
		if (m_NetUserListRequest.ResponseData.data.tutorial_mode == ReportContextScript.REPORT_TUTORIAL)
		{
			ReportContextScript.m_TutorialMode = true;
		}
		else
		{
			ReportContextScript.m_TutorialMode = false;
		}

		if (m_Mode == MODE.NORMAL)
		{
			// 通常

			// タブを変える
			if( ReportContextScript.ListType( m_AllianceMode ) == CNetUserListRequest.ALLIANCE )
			{
				if (m_TabAll)
				{
					m_TabAll.Text = MLTable.GetString(ML.String.REPORT_TITLE_ALL);
				}
				if (m_TabAttack)
				{
					m_TabAttack.Text = MLTable.GetString(ML.String.REPORT_TITLE_ATTACK);
				}
				if (m_TabDefense)
				{
					m_TabDefense.Text = MLTable.GetString(ML.String.REPORT_TITLE_DEFENSE);
				}
				if (m_TabOther)
				{
					m_TabOther.Text = MLTable.GetString(ML.String.REPORT_TITLE_OTHERS);
				}
			}
			else
			{
				// 件数
				if (m_TabAll)
				{
					// Personal-list tabs show the label followed by the unread count, for example
					// "label (3)"; alliance-list tabs show the plain label without counts.
					m_TabAll.Text = string.Format("{0} ({1})", MLTable.GetString(ML.String.REPORT_TITLE_ALL), m_NetUserListRequest.ResponseData.data.no_read_num_all);
				}
				if (m_TabAttack)
				{
					m_TabAttack.Text = string.Format("{0} ({1})", MLTable.GetString(ML.String.REPORT_TITLE_ATTACK), m_NetUserListRequest.ResponseData.data.no_read_num_attack);
				}
				if (m_TabDefense)
				{
					m_TabDefense.Text = string.Format("{0} ({1})", MLTable.GetString(ML.String.REPORT_TITLE_DEFENSE), m_NetUserListRequest.ResponseData.data.no_read_num_defense);
				}
				if (m_TabOther)
				{
					m_TabOther.Text = string.Format("{0} ({1})", MLTable.GetString(ML.String.REPORT_TITLE_OTHERS), m_NetUserListRequest.ResponseData.data.no_read_num_other);
				}
			}
		}
		else
		{
			// アリーナ

			// タブを変える
			if (m_ArenaNoReadNum == null)
			{
				// 未読数取得
				m_ArenaNoReadNum = new CNetArenaNoReadNum();
				yield return StartCoroutine(m_NetAccess.Access(m_ArenaNoReadNum));

				// If the unread-count request fails, the coroutine ends before the page and the
				// rows are built. m_ArenaNoReadNum is already non-null at that point, so the next
				// load takes the else branch instead of asking again.
				if (m_ArenaNoReadNum.IsError())
				{
					yield break;
				}

				// 件数
				if (m_TabArenaDuel)
				{
					string format = MLTable.GetString( ML.String.REPORT_TITLE_ARENA_DUEL );
					// A missing category block counts as 0 unread; the number replaces the
					// [VALUE_01] placeholder in the localized label.
					int no_read_num = ( m_ArenaNoReadNum.ResponseData.data.duel_info != null ) ? m_ArenaNoReadNum.ResponseData.data.duel_info.no_read_num_all : 0;
					m_TabArenaDuel.Text = format.Replace( "[VALUE_01]", no_read_num.ToString() );
				}
				if (m_TabArenaRaid)
				{
					string format = MLTable.GetString( ML.String.REPORT_TITLE_ARENA_RAID );
					int no_read_num = ( m_ArenaNoReadNum.ResponseData.data.raid_info != null ) ? m_ArenaNoReadNum.ResponseData.data.raid_info.no_read_num_all : 0;
					m_TabArenaRaid.Text = format.Replace( "[VALUE_01]", no_read_num.ToString() );
				}
				if (m_TabArenaTrial)
				{
					string format = MLTable.GetString( ML.String.REPORT_TITLE_ARENA_TRIAL );
					int no_read_num = ( m_ArenaNoReadNum.ResponseData.data.exam_info != null ) ? m_ArenaNoReadNum.ResponseData.data.exam_info.no_read_num_all : 0;
					m_TabArenaTrial.Text = format.Replace( "[VALUE_01]", no_read_num.ToString() );
				}
				if (m_TabArenaDebrisRaid)
				{
					string format = MLTable.GetString( ML.String.REPORT_TITLE_ARENA_DEBRIS_RAID );
					int no_read_num = ( m_ArenaNoReadNum.ResponseData.data.debris_raid_info != null ) ? m_ArenaNoReadNum.ResponseData.data.debris_raid_info.no_read_num_all : 0;
					m_TabArenaDebrisRaid.Text = format.Replace( "[VALUE_01]", no_read_num.ToString() );
				}
			}
			else
			{
				// 件数
				switch ( type )
				{
					default:
					case ReportNS.CNetUserListRequest.ARENA_DUEL:
					case ReportNS.CNetUserListRequest.DUEL:
						if (m_TabArenaDuel)
						{
							string format = MLTable.GetString(ML.String.REPORT_TITLE_ARENA_DUEL);
							m_TabArenaDuel.Text = format.Replace( "[VALUE_01]", m_NetUserListRequest.ResponseData.data.no_read_num_all.ToString() );
						}
						break;
					case ReportNS.CNetUserListRequest.RAID:
						if (m_TabArenaRaid)
						{
							string format = MLTable.GetString(ML.String.REPORT_TITLE_ARENA_RAID);
							m_TabArenaRaid.Text = format.Replace( "[VALUE_01]", m_NetUserListRequest.ResponseData.data.no_read_num_all.ToString() );
						}
						break;
					case ReportNS.CNetUserListRequest.DEBRIS_RAID:
						if (m_TabArenaDebrisRaid)
						{
							string format = MLTable.GetString(ML.String.REPORT_TITLE_ARENA_DEBRIS_RAID);
							m_TabArenaDebrisRaid.Text = format.Replace( "[VALUE_01]", m_NetUserListRequest.ResponseData.data.no_read_num_all.ToString() );
						}
						break;
					case ReportNS.CNetUserListRequest.TRIAL:
						if (m_TabArenaTrial)
						{
							string format = MLTable.GetString(ML.String.REPORT_TITLE_ARENA_TRIAL);
							m_TabArenaTrial.Text = format.Replace( "[VALUE_01]", m_NetUserListRequest.ResponseData.data.no_read_num_all.ToString() );
						}
						break;
				}
			}
		}

		// 資源レイドボタン
		if (m_BtnDebrisRaid != null)
		{
			// A non-zero has_debris turns on the debris-raid button and is also stored in
			// ReportContextScript for other screens to read.
			ReportContextScript.m_HasDebris = (m_NetUserListRequest.ResponseData.data.has_debris == 0) ? false : true;

			m_BtnDebrisRaid.controlIsEnabled = ReportContextScript.m_HasDebris;
		}

		// ページ
		this.m_CurrentPage = Math.Max(m_NetUserListRequest.ResponseData.data.page, 1);
		this.m_TotalPage = Math.Max(m_NetUserListRequest.ResponseData.data.page_max, 1);
		m_PageNumber.Text = string.Format("{0}/{1}", m_CurrentPage, m_TotalPage);

		if ( m_TotalPage <= 0 )
		{
			yield break;
		}
		else
		{
			// データ作成
			for( int i = 0; i < m_NetUserListRequest.ResponseData.data.reports.Length; i++ )
			{
				// Every adapter keeps a reference to the whole list response as well as its own
				// report; CoCallOtherWindow later reads the list's type and page from m_SimList.
				ReportDataAdapter Adapter = new ReportDataAdapter();
				Adapter.m_SimList = m_NetUserListRequest.ResponseData.data;
				Adapter.m_SimReport = m_NetUserListRequest.ResponseData.data.reports[i];

				m_ReportList.Add(Adapter);
			}

			yield return StartCoroutine(InitItems());
		}
	}

	// チュートリアル窓
	private void TapTutorialWindow()
	{
		// 二重タップ防止
		m_bTapWindow = true;
	}

	// チュートリアル窓
	private IEnumerator CoTutorial()
	{
		// 二重タップ防止
		m_bTapWindow = false;

		// The flag is reset just before the window opens, so an earlier tap cannot end the wait at
		// once.
		GameObject genericWindow = Instantiate(ResourceManager.Load("Window/GenericWindow")) as GameObject;
		SceneManager.AppendSceneRoot(genericWindow);

		// The current back handler is pushed aside while the message is open and restored by
		// PopBackDelegate after the wait, so the back key closes only the message.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapTutorialWindow);

		Vector3 pos = Vector3.zero;
		pos.z = -1.5f;
		genericWindow.transform.position = pos;

		GenericWindow gwnd = genericWindow.GetComponent<GenericWindow>();
		gwnd.m_IsBgPlate = true;
		gwnd.m_Text = MLTable.GetString( ML.String.REPORT_TUTORIAL_MESSAGE );

		gwnd.m_OkButton.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
		// The buttons call methodToInvoke by name, so renaming TapTutorialWindow without changing
		// these strings would leave the window with no way to close.
		gwnd.m_OkButton.GetComponent<UIButton>().methodToInvoke = "TapTutorialWindow";

		gwnd.m_CancelButton.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
		gwnd.m_CancelButton.GetComponent<UIButton>().methodToInvoke = "TapTutorialWindow";

		gwnd.m_CloseButtonObject.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
		gwnd.m_CloseButtonObject.GetComponent<UIButton>().methodToInvoke = "TapTutorialWindow";
		gwnd.m_IsCloseButton = false;

		while ( !m_bTapWindow )
		{
			yield return null;
		}

		QuitManager.UnregisterBackDelegate(TapTutorialWindow);
		QuitManager.PopBackDelegate();

		Destroy(genericWindow);
		genericWindow = null;

		// A short pause after the window is destroyed, before the arrow shows on the tutorial row.
		yield return new WaitForSeconds( 0.25f );

		if ( m_TutorialArrow != null )
		{
			m_TutorialArrow.GetComponentInChildren<SimpleSprite>().Color = Color.white;
			m_TutorialArrow = null;
		}

		// From here on InitItems leaves the arrow visible when a page is rebuilt.
		m_TutorialState = TutorialState.IndicateTap;
	}

	// 非同期開始
	private IEnumerator CoStart()
	{
		// シーン全体を黒塗りにする
		FadeManager.SetBlack();

		// アクティブなタブを設定
		SetCurrentListType(ReportContextScript.Type);

		// 現在のページでリスト取得
		yield return StartCoroutine(AccessPage(GetCurrentListType(), ReportContextScript.Page));

		// 取得できてなければ終わる
		if (m_NetUserListRequest.IsError())
		{
			// 戻る
			TapCity();

			// A failed first load sends the player to the base through TapCity, so the rest of
			// this coroutine (fade-in, tutorial) does not run.
			yield break;
		}

		// 入力ロック
		if (m_uiManager) m_uiManager.LockInput();

		// フェードイン
		FadeManager.BlackIn(0.2f);
		// The wait matches the 0.2-second fade, so input stays locked until the screen is visible.
		yield return new WaitForSeconds(0.2f);

		// The tutorial only runs in normal mode. CoTutorial is started but not waited on, so input
		// is unlocked while its message window is still open.
		if ( m_Mode == MODE.NORMAL && ReportContextScript.m_TutorialMode )
		{
			yield return new WaitForSeconds(0.5f);

			StartCoroutine(CoTutorial());
		}

		// 入力ロック解除
		if (m_uiManager) m_uiManager.UnlockInput();
	}

	// 開始
	void Start()
	{
		// A non-negative debug alliance ID forces alliance mode in the context before the mode is
		// chosen below.
		if (m_DebugAllianceID >= 0)
		{
			ReportContextScript.SetAllianceMode(true);
		}

		AppGlobal.ArenaTransition trans = AppGlobal.GetArenaTransition();
		// The enum's default value means no arena transition was recorded, so the screen falls
		// back to normal mode.
		if ( trans != default(AppGlobal.ArenaTransition) )
		{
			// アリーナ

			m_Mode = MODE.ARENA;

			// リストを消しておく
			SceneManager.AppendSceneRoot( m_NormalList );
			// The unused list is moved to the scene root and then deactivated, so only the active
			// mode's list is shown.
			m_NormalList.SetActive( false );

			// 矢印
			m_ScrollList = m_ArenaScrollList;
			m_ArrowSlider = m_ArenaArrowSlider;
			// ページ番号
			m_PageNumber = m_ArenaPageNumber;

			List<UIButton> btnList = new List<UIButton>();
			List<UIRadioBtn> radioList = new List<UIRadioBtn>();

			int btn_count = 1;
			// One tab step is the offset from the duel tab to the trial tab. Later tabs are placed
			// at duel plus step times their slot: with trial open, raid goes to slot 2; with trial
			// closed, raid takes slot 1, where trial would have been.
			Vector3 btn_move = m_TabArenaTrial.transform.position - m_TabArenaDuel.transform.position;

			bool isModify = true;
			radioList.Add(m_TabArenaDuel);
			// The duel button is always in the list but is only enabled when duel is open; raid is
			// also always in the list, while trial and debris raid are added only when open, so
			// btnList holds 2 to 4 buttons.
			m_BtnDuel.controlIsEnabled = AppGlobal.ArenaDuelOpen;
			btnList.Add(m_BtnDuel);

			if (AppGlobal.ArenaTrialOpen)
			{
				btnList.Add(m_BtnTrial);
				radioList.Add(m_TabArenaTrial);
				btn_count++;
			}
			else
			{
				// Close
				m_BtnTrial.gameObject.SetActive(false);
				m_TabArenaTrial.gameObject.SetActive(false);
			}

			m_TabArenaRaid.transform.position = m_TabArenaDuel.transform.position + (btn_move * btn_count);
			btnList.Add(m_BtnRaid);
			radioList.Add(m_TabArenaRaid);
			btn_count++;

			if (AppGlobal.ArenaDebrisRaidOpen)
			{
				m_TabArenaDebrisRaid.transform.position = m_TabArenaDuel.transform.position + (btn_move * btn_count);
				btnList.Add(m_BtnDebrisRaid);
				radioList.Add(m_TabArenaDebrisRaid);
				btn_count++;

				// Raid and debris raid share one position, so only one of their two buttons is
				// active. Debris is shown when the player arrived from a debris raid, or when raid
				// is closed and the player did not arrive from a raid; otherwise raid is shown and
				// is enabled only if raid is open.
				if (trans == AppGlobal.ArenaTransition.DebrisRaid)
				{
					// 資源レイド
					m_BtnRaid.gameObject.SetActive(false);
					m_BtnDebrisRaid.gameObject.SetActive(true);
				}
				else
				{
					if (!AppGlobal.ArenaRaidOpen && trans != AppGlobal.ArenaTransition.Raid)
					{
						// 資源レイド
						m_BtnRaid.gameObject.SetActive(false);
						m_BtnDebrisRaid.gameObject.SetActive(true);
					}
					else
					{
						// レイド
						m_BtnDebrisRaid.gameObject.SetActive(false);
						m_BtnRaid.gameObject.SetActive(true);
						m_BtnRaid.controlIsEnabled = AppGlobal.ArenaRaidOpen;
					}
				}
			}
			else
			{
				// Close
				m_TabArenaDebrisRaid.gameObject.SetActive(false);
				m_BtnDebrisRaid.gameObject.SetActive(false);
				m_BtnRaid.gameObject.SetActive(true);
				m_BtnRaid.controlIsEnabled = AppGlobal.ArenaRaidOpen;
				// isModify is false only when debris raid is closed.
				isModify = false;	// 2個か3個で位置変更
			}

			// ボタンの位置修正
			switch (btnList.Count)
			{
				case 1:		// 1個の時
				{
					Vector3 mid1 = m_BtnTrial.transform.position;
					Vector3 mid2 = m_BtnRaid.transform.position;
					btnList[0].transform.position = ((mid1 + mid2) * 0.5f);
					break;
				}
				case 2:		// 2個の時
				{
					Vector3 mid1 = m_BtnTrial.transform.position;
					Vector3 mid2 = m_BtnRaid.transform.position;
					if (isModify)
					{
						btnList[0].transform.position = ((mid2 + mid1) * 0.5f);
						btnList[1].transform.position = btnList[0].transform.position;
					}
					else
					{
						btnList[0].transform.position = mid1;
						btnList[1].transform.position = mid2;
					}
					break;
				}
				case 3:		// 3個の時
				{
					if (isModify)
					{
						Vector3 mid1 = m_BtnTrial.transform.position;
						Vector3 mid2 = m_BtnRaid.transform.position;
						btnList[0].transform.position = mid1;
						btnList[1].transform.position = mid2;
						btnList[2].transform.position = mid2;
					}
					break;
				}
				default:	// 4個の時 / 汎用性担保
					break;
			}

			// バックキーを登録
			QuitManager.RegisterBackDelegate(TapReturn);

			// 戻る
			m_BtnReturnArena.gameObject.SetActive(true);
			m_BtnReturn.gameObject.SetActive(false);
			m_BtnSearch.gameObject.SetActive(false);	// アリーナでは検索できないので見えなくしておく
			m_BtnReport.gameObject.SetActive(false);
			m_BtnAllianceLog.gameObject.SetActive(false);

			m_TitleBG.SetActive(false);

			switch (trans)
			{
				case AppGlobal.ArenaTransition.Duel:	// デュエル
				default:
					// Sets the request mode and the context's list type from how the screen was
					// entered; CoStart then selects the matching tab through SetCurrentListType.
					m_NetUserListRequest.Mode = ReportNS.CNetUserListRequest.MODE.DUEL;
					ReportContextScript.Type = ReportNS.CNetUserListRequest.DUEL;
					break;
				case AppGlobal.ArenaTransition.Raid:		// レイド
					m_NetUserListRequest.Mode = ReportNS.CNetUserListRequest.MODE.RAID;
					ReportContextScript.Type = ReportNS.CNetUserListRequest.RAID;
					break;
				case AppGlobal.ArenaTransition.DebrisRaid:	// 資源レイド
					m_NetUserListRequest.Mode = ReportNS.CNetUserListRequest.MODE.DEBRIS_RAID;
					ReportContextScript.Type = ReportNS.CNetUserListRequest.DEBRIS_RAID;
					break;
				case AppGlobal.ArenaTransition.Trial:	// タクティカルエクスタミネーション
					m_NetUserListRequest.Mode = ReportNS.CNetUserListRequest.MODE.TRIAL;
					ReportContextScript.Type = ReportNS.CNetUserListRequest.TRIAL;
					break;
			}

			m_UseLookRequest = m_NetUserLookRequest;			// User版
		}
		else
		{
			// 通常

			m_Mode = MODE.NORMAL;

			// リストを消しておく
			SceneManager.AppendSceneRoot( m_ArenaList );
			m_ArenaList.SetActive( false );

			// 矢印
			m_ScrollList = m_NormalScrollList;
			m_ArrowSlider = m_NormalArrowSlider;
			// ページ番号
			m_PageNumber = m_NormalPageNumber;

			// アリーナタブを閉じておく
			m_BtnDuel.gameObject.SetActive(false);
			m_BtnRaid.gameObject.SetActive(false);
			m_BtnDebrisRaid.gameObject.SetActive(false);
			m_BtnTrial.gameObject.SetActive(false);
			m_BtnReturnArena.gameObject.SetActive(false);

			// リポート検索フラグ
			bool is_report_filter = (AppGlobal.m_is_report_filter != CommonUserData.FLAG_STATUS_NON) ? true : false;

			// アライアンスモードによって分岐
			if( ReportContextScript.ListType( m_AllianceMode ) == CNetUserListRequest.ALLIANCE ) {
				// The alliance list registers the back key and the Return button, which lead to
				// AllianceReboot through TapReturn. The personal list hides Return and shows the
				// alliance-log button.
				m_NetUserListRequest.Mode = ReportNS.CNetUserListRequest.MODE.ALLIANCE;
				m_UseLookRequest = m_NetAllianceLookRequest;		// Alliance版

				// バックキーを登録
				QuitManager.RegisterBackDelegate(TapReturn);

				// 戻る
				m_BtnReturn.gameObject.SetActive(true);
				m_BtnSearch.gameObject.SetActive(is_report_filter);
				m_BtnReport.gameObject.SetActive(true);
				m_BtnAllianceLog.gameObject.SetActive(false);

				m_TitleText.Text = MLTable.GetString(ML.String.REPORT_ALLIANCE);
			} else {
				m_NetUserListRequest.Mode = ReportNS.CNetUserListRequest.MODE.NORMAL;
				m_UseLookRequest = m_NetUserLookRequest;			// User版

				// 戻る
				m_BtnReturn.gameObject.SetActive(false);
				m_BtnSearch.gameObject.SetActive(is_report_filter);
				m_BtnReport.gameObject.SetActive(false);
				m_BtnAllianceLog.gameObject.SetActive(true);

				m_TitleText.Text = MLTable.GetString(ML.String.REPORT_NORMAL);
			}
		}

		// 非同期実行
		BGMManager.Play(BGMManager.RequestID.BGM_010);
		// CoStart is started, not waited on, so Start returns at once while the first page loads.
		StartCoroutine(CoStart());
	}

	///////////////////
	// ゲーム人内のボタン押下

	// メニュー
	private void TapMenu()
	{
		// Does nothing while a popup tracked in m_OuterUI is open.
		if ( m_OuterUI != null )
		{
			return;
		}

		// メニューボタンリセット
		UICommon com = GetComponent<UICommon>();
		if (com)
		{
			com.SendMessage("PushOtherButton");
		}

		// 開いているウィンドウを取得
		m_OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
		if ( m_OuterUI == null )
		{
			return;
		}
	}

	// [拠点へ]ボタン
	private void TapCity()
	{
		// 拠点へ
		UICommon com = GetComponent<UICommon>();
		// Input stays locked after the message is sent; this screen does not unlock it again.
		if (com)
		{
			// 入力ロック
			if (m_uiManager) m_uiManager.LockInput();

			com.SendMessage("PushCityButton");
		}
	}

	// モード押下
	private void OnTapMode()
	{
		// ページを0に戻す
		m_CurrentPage = 0;
		m_TotalPage = 0;

		StartCoroutine(AccessPage(GetCurrentListType(), 1));
	}

	// 全て
	private void TapAll()
	{
		OnTapMode();
	}
	// 攻撃
	private void TapAttack()
	{
		OnTapMode();
	}
	// 防衛
	private void TapDefense()
	{
		OnTapMode();
	}
	// その他
	private void TapOthers()
	{
		OnTapMode();
	}

	// レイドボタンの初期化
	private void ResetRaidButton()
	{
		// Raid wins if it is open; otherwise debris raid is shown if it is open; if neither is
		// open, the raid button is shown but disabled.
		if (AppGlobal.ArenaRaidOpen)
		{
			m_BtnRaid.gameObject.SetActive(true);
			m_BtnDebrisRaid.gameObject.SetActive(false);
			m_BtnRaid.controlIsEnabled = true;
		}
		else
		{
			if (AppGlobal.ArenaDebrisRaidOpen)
			{
				// 資源レイド
				m_BtnDebrisRaid.gameObject.SetActive(true);
				m_BtnRaid.gameObject.SetActive(false);
				m_BtnDebrisRaid.controlIsEnabled = true;
			}
			else
			{
				// どちらも閉じているので
				m_BtnRaid.gameObject.SetActive(true);
				m_BtnDebrisRaid.gameObject.SetActive(false);
				m_BtnRaid.controlIsEnabled = false;
			}
		}
	}

	// 戦闘タブタップ
	private void TapTabDuel()
	{
		ResetRaidButton();
		m_NetUserListRequest.Mode = ReportNS.CNetUserListRequest.MODE.DUEL;
		OnTapMode();
	}
	// タクティカルエクスタミネーションタブタップ
	private void TapTabTrial()
	{
		ResetRaidButton();
		m_NetUserListRequest.Mode = ReportNS.CNetUserListRequest.MODE.TRIAL;
		OnTapMode();
	}
	// 拠点レイドタブタップ
	private void TapTabRaid()
	{
		// Unlike ResetRaidButton, this always shows the raid button, enabled only if raid is open.
		m_BtnRaid.gameObject.SetActive(true);
		m_BtnDebrisRaid.gameObject.SetActive(false);
		m_BtnRaid.controlIsEnabled = AppGlobal.ArenaRaidOpen;
		m_NetUserListRequest.Mode = ReportNS.CNetUserListRequest.MODE.RAID;
		OnTapMode();
	}
	// 資源レイドタブタップ
	private void TapTabDebrisRaid()
	{
		m_BtnDebrisRaid.gameObject.SetActive(true);
		m_BtnRaid.gameObject.SetActive(false);
		m_BtnDebrisRaid.controlIsEnabled = AppGlobal.ArenaDebrisRaidOpen;
		m_NetUserListRequest.Mode = ReportNS.CNetUserListRequest.MODE.DEBRIS_RAID;
		OnTapMode();
	}

	// 非同期でフェードアウト
	private IEnumerator WaitFadeOut(string next_scene)
	{
		// プリロード開始
		CNetworkPrefetch.instance.Prefetch( next_scene );

		// 入力ロック
		if (m_uiManager) m_uiManager.LockInput();

		// フェードアウト
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);

		// シーン切り替え
		SceneTransitionScript.LoadLevel(next_scene);
	}

	// レポート選択
	private void TapReport(ReportDataAdapter report)
	{
		// 見る
		if (report.m_SimReport.type == 24
			|| report.m_SimReport.type == 25
			|| report.m_SimReport.type == 3
			)
		{
			CallOtherWindow(report);
		}
		else
		{
			// パラメータセットアップ
			ReportContextScript.Type = GetCurrentListType();
			ReportContextScript.Page = m_CurrentPage;
			ReportContextScript.Current = report.m_SimReport;
			ReportContextScript.SetAllianceMode( m_AllianceMode );
			ReportContextScript.SetDestroyFlg( false );

			// アリーナ戦闘か否か
			if (m_Mode == MODE.ARENA)
			{
				// The transition is picked in the same tab order as GetCurrentListType, so a
				// return lands on the same arena tab.
				if (m_TabArenaDuel.Value)
				{
					AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Duel);
				}
				else if (m_TabArenaRaid.Value)
				{
					AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Raid);
				}
				else if (m_TabArenaDebrisRaid.Value)
				{
					AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.DebrisRaid);
				}
				else
				{
					AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Trial);
				}
			}

			// 画面遷移
			StartCoroutine(WaitFadeOut("ReportBattle"));
		}
	}

	// 拠点へ飛ぶ
	private void TapLocation(ReportDataAdapter report)
	{
		// 座標指定
		int id = ServerUtility.GetMapFieldId(report.m_SimReport.battle.defense.lx, report.m_SimReport.battle.defense.ly);
		AppGlobal.fieldJumpID = id;

		// map_button.csのPushMapButton()から、MapControl JumpFieldが呼ばれる
		UICommon com = GetComponent<UICommon>();
		if (com)
		{
			// 入力ロック
			if (m_uiManager) m_uiManager.LockInput();

			com.SendMessage("PushMapButton");
		}
	}

	// 追加窓を呼び出す
	private IEnumerator CoCallOtherWindow(ReportDataAdapter report)
	{
		// open_flgが0以下ならリポートを読んでない
		if (report.m_SimReport.open_flg <= 0)
		{
			// サーバーにリポートを読んだことを登録
			if (m_NetAccess)
			{
				// Sends the report ID together with the list's type and page; this is the alliance
				// or the user look request, depending on what Start chose.
				m_UseLookRequest.Init(report.m_SimReport.report_id, report.m_SimList.type, report.m_SimList.page);
				yield return StartCoroutine(m_NetAccess.Access(m_UseLookRequest));
			}

			// リポートを読んだことをクライアントでもすぐ反映する(サーバーからのデータ取得で戻ってしまうため)
			report.m_SimReport.open_flg = 1;
			// Both the total and the "other" unread counts drop by one, and the personal tabs are
			// relabeled from them; for example, 5 total and 2 other become 4 and 1.
			m_NetUserListRequest.ResponseData.data.no_read_num_all--;
			m_NetUserListRequest.ResponseData.data.no_read_num_other--;

			// アライアンスモードでは件数変更なし
			if( ReportContextScript.ListType( m_AllianceMode ) == CNetUserListRequest.ALLIANCE ) {
				// アライアンスモードなので何もしない
			} else {
				// アライアンスモードでない時だけ、件数処理をする

				// タブを変える
				if (m_TabAll)
				{
					m_TabAll.Text = string.Format("{0} ({1})", MLTable.GetString(ML.String.REPORT_TITLE_ALL), m_NetUserListRequest.ResponseData.data.no_read_num_all);
				}
				if (m_TabOther)
				{
					m_TabOther.Text = string.Format("{0} ({1})", MLTable.GetString(ML.String.REPORT_TITLE_OTHERS), m_NetUserListRequest.ResponseData.data.no_read_num_other);
				}

			}

			// The arena tab to relabel comes from the list's type; any unmatched type relabels the
			// duel tab.
			switch ( m_NetUserListRequest.ResponseData.data.type )
			{
				default:
				case ReportNS.CNetUserListRequest.ARENA_DUEL:
				case ReportNS.CNetUserListRequest.DUEL:
					if (m_TabArenaDuel)
					{
						string format = MLTable.GetString(ML.String.REPORT_TITLE_ARENA_DUEL);
						m_TabArenaDuel.Text = format.Replace( "[VALUE_01]", m_NetUserListRequest.ResponseData.data.no_read_num_all.ToString() );
					}
					break;
				case ReportNS.CNetUserListRequest.RAID:
					if (m_TabArenaRaid)
					{
						string format = MLTable.GetString(ML.String.REPORT_TITLE_ARENA_RAID);
						m_TabArenaRaid.Text = format.Replace( "[VALUE_01]", m_NetUserListRequest.ResponseData.data.no_read_num_all.ToString() );
					}
					break;
				case ReportNS.CNetUserListRequest.DEBRIS_RAID:
					if (m_TabArenaDebrisRaid)
					{
						string format = MLTable.GetString(ML.String.REPORT_TITLE_ARENA_DEBRIS_RAID);
						m_TabArenaDebrisRaid.Text = format.Replace( "[VALUE_01]", m_NetUserListRequest.ResponseData.data.no_read_num_all.ToString() );
					}
					break;
				case ReportNS.CNetUserListRequest.TRIAL:
					if (m_TabArenaTrial)
					{
						string format = MLTable.GetString(ML.String.REPORT_TITLE_ARENA_TRIAL);
						m_TabArenaTrial.Text = format.Replace( "[VALUE_01]", m_NetUserListRequest.ResponseData.data.no_read_num_all.ToString() );
					}
					break;
			}
		}

		if (m_OuterUI != null)
		{
			// ゴミ掃除
			m_OuterUI = null;
		}

		// 追加窓呼び出し
		m_OuterUI = Instantiate(ResourceManager.Load("SIM/Report/Prefabs/ReportOtherWindow")) as GameObject;
		if ( m_OuterUI != null )
		{
			SceneManager.AppendSceneRoot(m_OuterUI);

			ReportOtherWindowScript Script = m_OuterUI.GetComponent<ReportOtherWindowScript>();
			if (Script)
			{
				Script.SetInitData(report.m_SimReport);
				Script.DlgtOnOK = OnOK;
				Script.DlgtOnMail = OnMail;
				Script.DlgtOnClose = OnClose;
			}
		}

		yield break;
	}

	// 追加窓を呼び出す
	public void CallOtherWindow(ReportDataAdapter report)
	{
		StartCoroutine(CoCallOtherWindow(report));
	}

	// メール送信ボタン
	private void OnMail(string target_username)
	{
		// ゲーム内メールへの送信対象者の情報引き渡し
		AppGlobal.SetMailTarget(target_username);

		// mailScene遷移
		StartCoroutine(WaitFadeOut("Mail"));

		// Cleared after the fade starts; the mail target is set before the transition, so the Mail
		// scene can read it.
		m_OuterUI = null;
	}

	// OKボタン
	private void OnOK()
	{
		m_OuterUI = null;
	}

	// 閉じるボタン
	private void OnClose()
	{
		m_OuterUI = null;
	}

	// 閉じる(パーツ側で刈り取りもされる)
	private void CloseWindow()
	{
		// Destroys the tracked popup, if there is one, and forgets it.
		if (m_OuterUI)
		{
			Destroy(m_OuterUI);
			m_OuterUI = null;
		}
	}

	// 戻る
	private void TapReturn()
	{
		// Normal mode goes back to AllianceReboot. Arena mode goes to ArenaTop after setting the
		// transition to Duel, so a later return opens on the duel tab.
		if ( m_Mode == MODE.NORMAL )
		{
			// Reboot/Alliance用
			StartCoroutine(WaitFadeOut("AllianceReboot"));
		}
		else
		{
			// アリーナ戻る
			AppGlobal.SetArenaTransition( AppGlobal.ArenaTransition.Duel );
			StartCoroutine( WaitFadeOut( "ArenaTop" ) );
		}
	}
	// 戦闘
	private void TapDuel()
	{
		// Each arena button records its transition before loading its list scene, so that scene,
		// and this one on return, knows where it came from.
		AppGlobal.SetArenaTransition( AppGlobal.ArenaTransition.Duel );
		StartCoroutine(WaitFadeOut("DuelList"));
	}
	// レイド
	private void TapRaid()
	{
		AppGlobal.SetArenaTransition( AppGlobal.ArenaTransition.Raid );
		StartCoroutine(WaitFadeOut("RaidList"));
	}
	// 資源レイド
	private void TapDebrisRaid()
	{
		AppGlobal.SetArenaTransition( AppGlobal.ArenaTransition.DebrisRaid );
		StartCoroutine(WaitFadeOut("DebrisRaidList"));
	}
	// タクティカルエクスペリメント
	private void TapTrial()
	{
		AppGlobal.SetArenaTransition( AppGlobal.ArenaTransition.Trial );
		StartCoroutine(WaitFadeOut("TrialList"));
	}
	// ページ指定
	private void SetPage(int page)
	{
		// Asking for the current page does nothing, which makes Next on the last page and Before
		// on page 1 no-ops.
		if (page == m_CurrentPage)
		{
			// 同ページ
			return;
		}

		StartCoroutine( AccessPage( GetCurrentListType(), page ) );
	}

	// 次ページ
	private void TapNext()
	{
		// Clamped to the last page: at page 3 of 3, min(4, 3) = 3 equals the current page, so
		// SetPage returns without a request.
		int page = Math.Min( m_CurrentPage + 1, m_TotalPage );
		SetPage( page );
	}
	// 前ページ
	private void TapBefore()
	{
		// Clamped to page 1: at page 1, max(0, 1) = 1, so nothing is loaded.
		int page = Math.Max( m_CurrentPage - 1, 1 );
		SetPage( page );
	}
	// 先頭ページ
	private void TapFirst()
	{
		SetPage( 1 );
	}
	// 最終ページ
	private void TapLast()
	{
		SetPage( m_TotalPage );
	}

	// ページ指定実働
	private IEnumerator CoPage()
	{
		GameObject window = Instantiate(ResourceManager.Load("SIM/Report/Prefabs/ReportInputPageWindow")) as GameObject;
		if ( window == null )
		{
			yield break;
		}

		SceneManager.AppendSceneRoot( window );

		PresentInputPageWindowScript script = window.GetComponent<PresentInputPageWindowScript>();
		if ( script == null )
		{
			yield break;
		}

		// The window is given the current and total pages; the loop below then waits each frame
		// until it leaves BUSY.
		script.Init( m_CurrentPage, m_TotalPage );

		while( script.Status == PresentInputPageWindowScript.STATUS.BUSY )
		{
			yield return null;
		}

		// Status and page are read before Destroy, because the script's component goes away with
		// the window.
		PresentInputPageWindowScript.STATUS ret = script.Status;
		int page = script.GetPage();
		Destroy( window );

		// Cancel or Close discards the input; any other status goes to SetPage, which ignores the
		// current page.
		switch ( ret )
		{
			case PresentInputPageWindowScript.STATUS.CANCEL:
			case PresentInputPageWindowScript.STATUS.CLOSE:
				yield break;
		}

		SetPage( page );
	}

	// ページ指定
	private void TapPage()
	{
		StartCoroutine(CoPage());
	}

	// リポ検索
	private IEnumerator CoSearch(ReportDataAdapter report = null, ReportSelectSearchWindowScript.SELECT_STATUS select = ReportSelectSearchWindowScript.SELECT_STATUS.NONE)
	{
		// The window is placed at z -2 and stored in m_OuterUI; TapSearch and TapItemSearch use
		// m_bSearchLock to keep a second window from opening.
		m_OuterUI = Instantiate(ResourceManager.Load("SIM/Report/Prefabs/ReportSearchWindow")) as GameObject;
		if (m_OuterUI == null)
		{
			yield break;
		}
		m_OuterUI.transform.localPosition = new Vector3(0f, 0f, -2f);

		SceneManager.AppendSceneRoot(m_OuterUI);

		ReportSearchWindowScript Script = m_OuterUI.GetComponent<ReportSearchWindowScript>();
		Script.Mode = m_NetUserListRequest.Mode;

		// A tapped row prefills from that report. The player options turn on the name and both
		// roles, and the location options turn on the coordinates; the other side's values are
		// still copied, but left disabled.
		if( report != null ) {
			// 画面タップからのやつ
			SIM_ReportList.SIM_Report reportitem = report.m_SimReport;
			switch (select)
			{
				case ReportSelectSearchWindowScript.SELECT_STATUS.NONE:
					break;
				case ReportSelectSearchWindowScript.SELECT_STATUS.ATTACK_PLAYER:
					Script.EnablePlayer = true;
					Script.PlayerName = reportitem.battle.attack.user_name;
					Script.Attack = true;
					Script.Defense = true;
					Script.EnableLocation = false;
					Script.LocationX = reportitem.battle.attack.lx;
					Script.LocationY = reportitem.battle.attack.ly;
					break;
				case ReportSelectSearchWindowScript.SELECT_STATUS.ATTACK_LOCATION:
					Script.EnablePlayer = false;
					Script.PlayerName = reportitem.battle.attack.user_name;
					Script.Attack = false;
					Script.Defense = false;
					Script.EnableLocation = true;
					Script.LocationX = reportitem.battle.attack.lx;
					Script.LocationY = reportitem.battle.attack.ly;
					break;
				case ReportSelectSearchWindowScript.SELECT_STATUS.DEFENSE_PLAYER:
					Script.EnablePlayer = true;
					Script.PlayerName = reportitem.battle.defense.user_name;
					Script.Attack = true;
					Script.Defense = true;
					Script.EnableLocation = false;
					Script.LocationX = reportitem.battle.defense.lx;
					Script.LocationY = reportitem.battle.defense.ly;
					break;
				case ReportSelectSearchWindowScript.SELECT_STATUS.DEFENSE_LOCATION:
					Script.EnablePlayer = false;
					Script.PlayerName = reportitem.battle.defense.user_name;
					Script.Attack = false;
					Script.Defense = false;
					Script.EnableLocation = true;
					Script.LocationX = reportitem.battle.defense.lx;
					Script.LocationY = reportitem.battle.defense.ly;
					break;
			}
		} else {
			// 検索窓
			switch (m_FilterNameType)
			{
				case CNetUserListRequest.TYPE_NONE:
					break;
				case CNetUserListRequest.TYPE_ATTACK:
					Script.EnablePlayer = true;
					Script.PlayerName = m_FilterName;
					Script.Attack = true;
					break;
				case CNetUserListRequest.TYPE_DIFENCE:
					Script.EnablePlayer = true;
					Script.PlayerName = m_FilterName;
					Script.Defense = true;
					break;
				case CNetUserListRequest.TYPE_BOTH:
					Script.EnablePlayer = true;
					Script.PlayerName = m_FilterName;
					Script.Attack = true;
					Script.Defense = true;
					break;
			}

			if (m_FilterCoordType != CNetUserListRequest.TYPE_NONE)
			{
				Script.EnableLocation = true;
			}
			Script.LocationX = m_FilterCoordX;
			Script.LocationY = m_FilterCoordY;
		}

		while (Script.Status == PoleGenericWindowScript.STATUS.BUSY)
		{
			yield return null;
		}

		// 値取得
		PoleGenericWindowScript.STATUS ret = Script.Status;

		// On OK the filters are rebuilt from the window. The name type comes from the Attack and
		// Defense flags (both give TYPE_BOTH, neither gives TYPE_NONE). The coordinate type is 2
		// when location is on, and the coordinates are copied either way.
		if (ret == PoleGenericWindowScript.STATUS.OK)
		{
			if (!Script.EnablePlayer)
			{
				m_FilterNameType = CNetUserListRequest.TYPE_NONE;
			}
			else
			{
				m_FilterName = Script.PlayerName;
				if (Script.Attack && Script.Defense)
				{
					m_FilterNameType = CNetUserListRequest.TYPE_BOTH;
				}
				else if (Script.Attack)
				{
					m_FilterNameType = CNetUserListRequest.TYPE_ATTACK;
				}
				else if (Script.Defense)
				{
					m_FilterNameType = CNetUserListRequest.TYPE_DIFENCE;
				}
				else
				{
					m_FilterNameType = CNetUserListRequest.TYPE_NONE;
				}
			}

			if (Script.EnableLocation)
			{
				m_FilterCoordType = 2;
			}
			else
			{
				m_FilterCoordType = CNetUserListRequest.TYPE_NONE;
			}
			m_FilterCoordX = Script.LocationX;
			m_FilterCoordY = Script.LocationY;

		}

		// 消す
		Destroy(m_OuterUI);
		m_OuterUI = null;

		// Any result other than OK keeps the old filters and does not reload; OK reloads page 1
		// with the new filters.
		if (ret != PoleGenericWindowScript.STATUS.OK)
		{
			yield break;
		}

		yield return StartCoroutine(AccessPage(GetCurrentListType(), 1));
	}

	// リポ検索対象
	private IEnumerator CoSelectSearch(ReportDataAdapter report)
	{
		// 選択検索窓を開く
		m_OuterUI = Instantiate(ResourceManager.Load("SIM/Report/Prefabs/ReportSelectSearchWindow")) as GameObject;
		if ( m_OuterUI == null )
		{
			yield break;
		}
		m_OuterUI.transform.localPosition = new Vector3(0f, 0f, -2f);

		SceneManager.AppendSceneRoot(m_OuterUI);

		// 検索対象データ作成
		ReportSelectSearchWindowScript Script = m_OuterUI.GetComponent<ReportSelectSearchWindowScript>();
		Script.SetInitData(report.m_SimReport, m_NetUserListRequest.Mode);

		// 選択待ち
		while (Script.Status == PoleGenericWindowScript.STATUS.BUSY && Script.SelectStatus == ReportSelectSearchWindowScript.SELECT_STATUS.NONE)
		{
			yield return null;
		}

		// 値取得
		ReportSelectSearchWindowScript.SELECT_STATUS ret = Script.SelectStatus;
		Script = null;		// これがないと、m_OuterUI=nullでMissingReferenceエラーになってしまう。

		// 消す
		Destroy(m_OuterUI);
		m_OuterUI = null;

		// Only the four attack/defense, player/location choices go on to the search window, which
		// is prefilled from the tapped report.
		switch ( ret )
		{
			default:
			case ReportSelectSearchWindowScript.SELECT_STATUS.NONE:
				yield break;
			case ReportSelectSearchWindowScript.SELECT_STATUS.ATTACK_PLAYER:
			case ReportSelectSearchWindowScript.SELECT_STATUS.ATTACK_LOCATION:
			case ReportSelectSearchWindowScript.SELECT_STATUS.DEFENSE_PLAYER:
			case ReportSelectSearchWindowScript.SELECT_STATUS.DEFENSE_LOCATION:
				break;
		}

		yield return StartCoroutine(CoSearch(report, ret));
	}

	// リポ検索管理
	private IEnumerator CoSelectSearchMng(ReportDataAdapter report)
	{
		// The lock is released only after the whole chain (choice window, search window and any
		// reload) is finished.
		yield return StartCoroutine(CoSelectSearch(report));
		m_bSearchLock = false;
	}

	// リポ検索管理
	private IEnumerator CoSearchMng()
	{
		yield return StartCoroutine(CoSearch());
		m_bSearchLock = false;
	}

	// リポ検索(種類選び)
	private void TapItemSearch(ReportDataAdapter report)
	{
		// One lock covers both the row search and the search button, so neither can open a window
		// while the other is open.
		if (m_bSearchLock)
		{
			// 検索窓が開いてるなら選択肢にも入れない。
			return;
		}

		m_bSearchLock = true;
		StartCoroutine(CoSelectSearchMng(report));
	}

	// リポ検索
	private void TapSearch()
	{
		if (m_bSearchLock)
		{
			// 二重検索防止
			return;
		}

		m_bSearchLock = true;
		StartCoroutine(CoSearchMng());
	}

	// リポートへ
	private void TapReport()
	{
		StartCoroutine( WaitFadeOut( "Report" ) );
	}

	// アライアンスログ
	private void TapAllianceLog()
	{
		// The alliance flag is set in the context and then the Report scene is reloaded; Awake
		// reads the flag into m_AllianceMode before resetting it.
		ReportContextScript.SetAllianceMode(true);
		ReportContextScript.SetDestroyFlg( false );
		StartCoroutine( WaitFadeOut( "Report" ) );
	}

	// -----------------------------------------------------------------------
	// 未読数取得

	public class CNetArenaNoReadNum : Shop.INetAccessRequest
	{
		/// <summary>
		/// Request wrapper for the arena unread counts. CreateRequest builds the call through
		/// SimArenaNoReadNum, Parse fills the response, and AccessPage reads ResponseData after the
		/// access has finished.
		/// </summary>
		protected SimArenaNoReadNumResponse m_Response = new SimArenaNoReadNumResponse();
		public CNetArenaNoReadNum() {}
		public SimArenaNoReadNumResponse ResponseData {get{return m_Response;}}

		//--------------------------------------------------
		// INetAccessRequest member

		public override CIResponse GetCIResponse() { return m_Response; }

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimArenaNoReadNum.callDelegate(true, dlgt);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
