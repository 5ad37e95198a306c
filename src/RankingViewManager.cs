/*
 * Drives the ranking screen. Start picks an arena, raid or normal layout from the stored arena
 * transition. CoStart then either waits for a prefetch that is already running or sends its own
 * ranking request, and InitialSetup turns the first response into tabs, a title and the first page
 * of the matching child view. m_CurrentRankingScript holds the view that the paging, search and
 * tab handlers act on, and each tab handler clears the lists before it swaps that view. The
 * request coroutines and the response and error delegates share m_Mode and m_LatestError, and the
 * coroutines poll them every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// ランキングビュー共通マネージャ
public class RankingViewManager : MonoBehaviour
{
	/// <summary>
	/// Optional. Every use checks it first, so input lock and unlock are skipped when it is
	/// unassigned.
	/// </summary>
	public UIManager m_uiManager;
	/// <summary>
	/// While this holds a value, TapMenu returns at once, so the menu push happens only while it is
	/// empty.
	/// </summary>
	protected GameObject m_OuterUI;

	/// <summary>
	/// Null until InitialSetup or a tab handler assigns it. The paging and search handlers call it
	/// directly, so they rely on it having been assigned.
	/// </summary>
	private RankingViewBase m_CurrentRankingScript = null;

	public RankingTabControler m_TabControler;

	public GenericWindow m_SearchWindow;
	public SystemTextFieldScript m_TextFieldSearch;
	public SystemText_ActiveScript m_TextSearchText;
	public GameObject m_BGArena;
	public GameObject m_BGNormal;
	public GameObject m_BGNormalTitle;
	public GameObject m_BGNormalTitle2;
	public GameObject m_SearchObj;

	/// <summary>
	/// EM_SERVER_REQUEST marks a request in flight. The request coroutines exit early while it is
	/// set and poll it until the response delegate clears it.
	/// </summary>
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL,		// 通常
		EM_SERVER_REQUEST,	// サーバーアクセス中
		EM_ERROR,	// エラー
		EM_MAX,
	};
	/// <summary>
	/// The request coroutines set this to EM_SERVER_REQUEST, and RankingRequestDlgt sets it back to
	/// EM_NORMAL, which ends their first wait loop.
	/// </summary>
	protected EXEC_MODE m_Mode;

	protected enum RANKING_MODE : byte
	{
		RM_NORMAL,
		RM_ARENA,
		RM_RAID,
		RM_MAX,
	};
	/// <summary>
	/// Set only in Start. It chooses the network mode in CoStart and the tab setup call in
	/// InitialSetup.
	/// </summary>
	protected RANKING_MODE m_RankingMode;

	/// <summary>
	/// NONE hides both nation toggle buttons, but SetNationMode still sends ALL to the network
	/// script.
	/// </summary>
	public enum NATION_MODE : byte
	{
		ALL,
		NATION,
		NONE,		// 国無し
		NM_MAX,
	};
	protected NATION_MODE m_NationMode;

	/// <summary>
	/// Cleared when a request starts and set by either delegate on failure. After the wait, a true
	/// value sends the user to the city screen instead of drawing rankings.
	/// </summary>
	protected bool m_LatestError = false;

	/// <summary>
	/// Filled by a successful response or by the prefetch result. InitialSetup consumes it and
	/// nulls it at the end.
	/// </summary>
	private RankingNetAccessScript.RankingResponse m_InitialRankingResp = null;

	public UIButton m_BtnBack;
	public UIButton m_BtnDuel;
	public UIButton m_BtnRaid;
	public UIButton m_BtnNation;
	public UIButton m_BtnAll;

	//-------------------------------
	public class CEventManage
	{
		public SIM_RankingEvent m_SimData = null;
		public RankingViewEvent	m_View = null;
		public UIPanel m_Panel = null;
		public UIPanelTab m_Tab = null;
	}
	/// <summary>
	/// One entry per event in ranking_common._event, in the same order, so index i matches
	/// TapEvent(i). It is null when there are no events or after ClearEvents. It is passed by ref
	/// to the tab controller, which may replace it.
	/// </summary>
	CEventManage[]	m_EventObjects = null;
	/// <summary>
	/// Template that is cloned once for each event.
	/// </summary>
	public GameObject m_EventView;

	//-------------------------------

	//=========================================
	// 初回アクセス
	//=========================================
	public IEnumerator Access()
	{
		// 重複実行チェック
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield break;
		}
		// Marking busy before the request makes a second call leave at the check above, and the
		// completion loop below depends on this value.
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		m_LatestError = false;

		IndicatorView.Start();

		ServerWebAccessMain.Wakeup();
		// ランキングリクエスト
		ServerWebRequest req = RankingNetAccessScript.callDelegate(
			true,
			RankingRequestDlgt,
			ErrorDelegate
			);
		// RankingRequestDlgt resets m_Mode to EM_NORMAL when the response arrives, which releases
		// the first loop. ErrorDelegate only flags the error.
		ServerWebAccessMain.Request(req);

		// 完了待ち
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST) yield return null;

		// エラー待ち
		while (m_Mode == EXEC_MODE.EM_ERROR) yield return null;

		// The indicator stops whether the request succeeded or failed. CoStart checks
		// m_LatestError afterwards.
		IndicatorView.Stop();
	}

	/// <summary>
	/// Builds the response, parses it only on a clean transport result, and records errors.
	/// m_InitialRankingResp is replaced only on full success, so a failed call keeps the earlier
	/// value. m_Mode is reset last so that the waiting coroutine resumes after the flags are final.
	/// </summary>
	protected CIResponse RankingRequestDlgt(ServerWebRequest req)
	{
		RankingNetAccessScript.RankingResponse resp = new RankingNetAccessScript.RankingResponse();

		if (req.isDone && req.error == null)
		{
			RankingNetAccessScript.Parse(req.stReturn, resp);
		}
		else
		{
			resp.error = req.error;
			m_LatestError = true;
		}

		// Success requires both res_code 0 and an empty error string. A parsed nonzero code counts
		// as an error even when transport succeeded.
		if (resp.res_code == 0 && resp.error == string.Empty)
		{
			m_InitialRankingResp = resp;
		}
		else
		{
			m_LatestError = true;
		}

		m_Mode = EXEC_MODE.EM_NORMAL;

		return resp;
	}

	/// <summary>
	/// Flags the error only. m_Mode is not touched here, so the waiting coroutine is released by
	/// RankingRequestDlgt.
	/// </summary>
	private void ErrorDelegate(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		m_LatestError = true;
	}

	/// <summary>
	/// Polls once per frame until the shared prefetch leaves BUSY, then takes its result as the
	/// initial response. m_LatestError is not set here, so a null result reaches InitialSetup,
	/// which hides the tab groups.
	/// </summary>
	private IEnumerator WaitPrefetch()
	{
		// 終了待ち
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return null;
		}

		// 結果取得
		m_InitialRankingResp = CRankingPrefetch.s_Result;
		// 事前取得状態をリセット
		CommonPrefetch.Reset();
	}

	private IEnumerator CoStart()
	{
		// The screen stays black until BlackIn after setup, so partial layout is never visible.
		FadeManager.SetBlack();

		// A prefetch that is already in progress or finished is reused. Only an idle prefetch
		// leads to a new request here.
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE)
		{
			yield return StartCoroutine(WaitPrefetch());
		}
		else
		{
			// The network mode must match the screen mode before Access sends the request.
			if (m_RankingMode == RANKING_MODE.RM_ARENA)
			{
				RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.ARENA;
			}
			else if (m_RankingMode == RANKING_MODE.RM_RAID)
			{
				RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.RAID;
			}
			else
			{
				RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.NORMAL;
			}

			yield return StartCoroutine(Access());
		}

		// On failure the user goes to the city screen. The screen is left black and no setup runs.
		if (m_LatestError)
		{
			// エラーならファーストタブを開く
			TapCity();
			yield break;
		}

		// Input stays locked through setup and the 0.2 second fade, then unlocks once the wait
		// matches the fade length.
		if (m_uiManager)
		{
			// 操作封印
			m_uiManager.LockInput();
		}

		// 初期レイアウト
		yield return StartCoroutine(InitialSetup());

		// 画面表示
		FadeManager.BlackIn(0.2f);

		// フェードインさせてみる
		yield return new WaitForSeconds(0.2f);

		if (m_uiManager)
		{
			// 操作解禁
			m_uiManager.UnlockInput();
		}
	}

	//-------------------------------
	private void	InitEvents(SIM_RankingCommon simdata)
	{
		// With no events, m_EventObjects is left as it is, so GetEvent and the event tabs are not
		// usable.
		if (simdata._event == null || simdata._event.Length <= 0)
		{
			return;
		}

		m_EventObjects = new CEventManage[simdata._event.Length];
		for (int i = 0; i < simdata._event.Length; i++)
		{
			CEventManage manage = m_EventObjects[i] = new CEventManage();
			manage.m_SimData = simdata._event[i];
			GameObject	obj = Instantiate(m_EventView) as GameObject;
			obj.SetActive(true);
			// Parenting under this object lets GetComponentsInChildren in ClearScrollListAll and
			// ArrowSliderUnActiveAll reach the event views.
			obj.transform.parent = this.transform;
			obj.transform.localPosition = Vector3.zero;
			manage.m_View = obj.GetComponent<RankingViewEvent>();
			// The view carries the event type that GetEvent and ChangeEventTitle match against.
			manage.m_View.m_RankingType = manage.m_SimData.type;
		}
	}

	/// <summary>
	/// Destroys the view, tab and panel objects of every entry and drops the array. SetNationMode
	/// calls this, so each nation switch relies on InitialSetup to rebuild the events.
	/// </summary>
	private void	ClearEvents()
	{
		if (m_EventObjects == null)
		{
			return;
		}
		for (int i = 0; i < m_EventObjects.Length; i++)
		{
			CEventManage	manage = m_EventObjects[i];
			manage.m_SimData = null;

			GameObject.Destroy(manage.m_View.gameObject);
			GameObject.Destroy(manage.m_Tab.gameObject);
			GameObject.Destroy(manage.m_Panel.gameObject);
		}
		m_EventObjects = null;
	}

	/// <summary>
	/// Linear search that returns the first entry whose event type matches, or null. It requires
	/// m_EventObjects to be non-null.
	/// </summary>
	private CEventManage	GetEvent(int type)
	{
		for (int i = 0; i < m_EventObjects.Length; i++)
		{
			CEventManage	manage = m_EventObjects[i];
			if (manage.m_SimData.type == type)
			{
				return manage;
			}
		}
		return null;
	}

	/// <summary>
	/// Index i follows the order of the events in the response.
	/// </summary>
	private CEventManage	GetEventFromIndex(int i)
	{
		return m_EventObjects[i];
	}

	private RankingViewBase GetEventView(int type)
	{
		CEventManage manage = GetEvent(type);
		if (manage != null)
		{
			return manage.m_View;
		}
		return null;
	}

	private RankingViewBase GetEventViewFromIndex(int i)
	{
		CEventManage manage = m_EventObjects[i];
		return manage.m_View;
	}

	//-------------------------------
	private IEnumerator InitialSetup()
	{
		// A missing response or missing common data hides the arena and report tab groups, and no
		// page is drawn.
		if (m_InitialRankingResp == null)
		{
			m_TabControler.m_TabsArena.SetActive(false);
			m_TabControler.m_TabsReport.SetActive(false);
			yield break;
		}

		if (m_InitialRankingResp.m_data.ranking_common == null)
		{
			m_TabControler.m_TabsArena.SetActive(false);
			m_TabControler.m_TabsReport.SetActive(false);
			yield break;
		}
		m_TabControler.m_TabsArena.SetActive(true);
		m_TabControler.m_TabsReport.SetActive(true);

		// 所属国が無ければ国切り替えを無効にする
		if (m_InitialRankingResp.m_data.ranking_common.my_nation <= 0)
		{
			SetNationMode(NATION_MODE.NONE);
		}

		// 期間限定ランキングの生成
		InitEvents(m_InitialRankingResp.m_data.ranking_common);

		// Set for any type outside the fixed list, so the title is taken from the matching event.
		bool bEventTab = false;

		// ------------------------------------------------------
		// ランキング種類ごとの初期化
		// ------------------------------------------------------
		switch(m_InitialRankingResp.m_data.ranking_common.type)
		{
		// Example: type 2 selects the personal attack view. A type such as 20 falls to default and
		// selects the event view whose type is 20, or null if none matches, in which case no first
		// page is drawn.
		case 0:
			// 連合ランキング
			m_CurrentRankingScript = GetComponentInChildren<RankingViewAlliance>();
			break;
		case 1:
			// 個人ランキング総合
			m_CurrentRankingScript = GetComponentInChildren<RankingViewPersonalAll>();
			break;
		case 2:
			// 個人ランキング攻撃
			m_CurrentRankingScript = GetComponentInChildren<RankingViewPersonalAttack>();
			break;
		case 3:
			// 個人ランキング防衛
			m_CurrentRankingScript = GetComponentInChildren<RankingViewPersonalDefense>();
			break;
		case 10:
			// 国被りランキング画面
			m_CurrentRankingScript = GetComponentInChildren<RankingViewNation>();
			break;
		case 6:
			// A級、B級、C級、D級のランキング画面
			m_CurrentRankingScript = GetComponentInChildren<RankingViewArena>();
			break;
		case 7:
			// A級、B級、C級、D級の先週のランキング画面
			m_CurrentRankingScript = GetComponentInChildren<RankingViewArenaLastWeek>();
			break;
		case 11:
			m_CurrentRankingScript = GetComponentInChildren<RankingViewRaid>();
			break;
		case 12:
			m_CurrentRankingScript = GetComponentInChildren<RankingViewRaidLastWeek>();
			break;
		default:
			bEventTab = true;
			m_CurrentRankingScript = GetEventView(m_InitialRankingResp.m_data.ranking_common.type);
			break;
		}

		if (!bEventTab)
		{
			ChangeNormalTitle();
		}
		else
		{
			ChangeEventTitle(m_InitialRankingResp.m_data.ranking_common.type);
		}

		// Arena and raid setups do not receive the event objects. Only the normal path passes them
		// by ref.
		if (m_RankingMode == RANKING_MODE.RM_ARENA)
		{
			m_TabControler.SetupArena(m_InitialRankingResp.m_data);
		}
		else if(m_RankingMode == RANKING_MODE.RM_RAID)
		{
			m_TabControler.SetupRaid(m_InitialRankingResp.m_data);
		}
		else
		{
			// アリーナ以外
			if (m_NationMode == NATION_MODE.NATION)
			{
				m_TabControler.SetupNation(m_InitialRankingResp.m_data, ref m_EventObjects);
			}
			else
			{
				m_TabControler.Setup(m_InitialRankingResp.m_data, ref m_EventObjects);
			}
		}

		// Waits one frame after tab setup before the first page is drawn.
		yield return null;

		// 1ページ目描画
		if (m_CurrentRankingScript != null)
		{
			m_CurrentRankingScript.SetUp(m_InitialRankingResp);
		}

		// Cleared so that a later setup only runs on a fresh response.
		m_InitialRankingResp = null;
		yield break;
	}

	//=========================================
	void Start()
	{
		// The stored transition decides the layout. Raid and Duel show the arena background and
		// the navigation buttons, and anything else shows the normal screen with nation mode ALL.
		AppGlobal.ArenaTransition tr = AppGlobal.GetArenaTransition();
		if (tr == AppGlobal.ArenaTransition.Raid)
		{
			SetNationMode(NATION_MODE.NONE);
			QuitManager.EnableGoBackFromTop();
			m_RankingMode = RANKING_MODE.RM_RAID;
			m_BGArena.SetActive(true);
			m_BGNormal.SetActive(false);
			m_BtnBack.gameObject.SetActive(true);
			m_BtnDuel.gameObject.SetActive(true);
			m_BtnRaid.gameObject.SetActive(true);
			m_BtnDuel.controlIsEnabled = AppGlobal.ArenaDuelOpen;
			m_BtnRaid.controlIsEnabled = AppGlobal.ArenaRaidOpen;
		}
		else if (tr == AppGlobal.ArenaTransition.Duel)
		{
			SetNationMode(NATION_MODE.NONE);
			QuitManager.EnableGoBackFromTop();
			m_RankingMode = RANKING_MODE.RM_ARENA;
			m_BGArena.SetActive(true);
			m_BGNormal.SetActive(false);
			m_BtnBack.gameObject.SetActive(true);
			m_BtnDuel.gameObject.SetActive(true);
			m_BtnRaid.gameObject.SetActive(true);
			m_BtnDuel.controlIsEnabled = AppGlobal.ArenaDuelOpen;
			m_BtnRaid.controlIsEnabled = AppGlobal.ArenaRaidOpen;
			// When raid is closed, the buttons shift: back takes duel's old position, duel takes
			// raid's, and raid is hidden. The order matters, because each position is read before
			// it is overwritten.
			if (! AppGlobal.ArenaRaidOpen)
			{
				m_BtnBack.transform.position = m_BtnDuel.transform.position;
				m_BtnDuel.transform.position = m_BtnRaid.transform.position;
				m_BtnRaid.gameObject.SetActive(false);
			}
		}
		else
		{
			SetNationMode(NATION_MODE.ALL);
			m_RankingMode = RANKING_MODE.RM_NORMAL;
			m_BGArena.SetActive(false);
			m_BGNormal.SetActive(true);
			m_BtnBack.gameObject.SetActive(false);
			m_BtnDuel.gameObject.SetActive(false);
			m_BtnRaid.gameObject.SetActive(false);
		}

		// m_CurrentRankingScript is still null at this point unless it was assigned earlier, in
		// which case its list is cleared.
		InitList();

		m_SearchWindow.Close();

		// An empty label means the next search window opens with no prefilled text.
		ResetSearchText();

		// BGM再生
		BGMManager.Play(BGMManager.RequestID.BGM_010);

		// Runs after the layout flags above are set, because CoStart reads m_RankingMode.
		StartCoroutine(CoStart());
	}
	//=========================================
	// ランキング遷移
	//=========================================
	private void TapBefore()
	{
		// 前のページ
		StartCoroutine(m_CurrentRankingScript.BeforePage());
	}

	/// <summary>
	/// Paging forwards to whichever view is current. The view runs its own coroutine on this
	/// object.
	/// </summary>
	private void TapNext()
	{
		// 次のページ
		StartCoroutine(m_CurrentRankingScript.NextPage());
	}

	private void TapFirst()
	{
		// 最初のページ
		StartCoroutine(m_CurrentRankingScript.FirstPage());
	}

	private void TapLast()
	{
		// 最後のページ
		StartCoroutine(m_CurrentRankingScript.LastPage());
	}
	
	/// <summary>
	/// 通常のランキング画面のタイトルを変更する
	/// </summary>
	private void ChangeNormalTitle()
	{
		m_BGNormalTitle.SetActive(true);
		m_BGNormalTitle2.SetActive(false);
	}

	/// <summary>
	/// 期間限定ランキング画面のタイトルを変更する。
	/// </summary>
	/// <param name="type">ランキング種類</param>
	private void ChangeEventTitle(int type)
	{
		// Shows the event title. The name comes from the matching event data and stays empty if no
		// event has that type.
		m_BGNormalTitle2.SetActive(true);

		// SIMPからランキング名称を取得。
		string event_name = string.Empty;
		CEventManage eventData = GetEvent(type);
		if (eventData != null)
		{
			event_name = eventData.m_SimData.event_name;
		}

		SimpleSpriteSystemFont systemFont = m_BGNormalTitle2.GetComponentInChildren<SimpleSpriteSystemFont>();
		systemFont.m_Text = event_name;
		systemFont.SetText();

		m_BGNormalTitle.SetActive(false);
	}

	//=========================================
	// 各席ボタンが押されたら呼ばれる
	//=========================================
	private void TapAlliance()
	{
		// 通常のタイトルに変更。
		ChangeNormalTitle();

		// リストの初期化
		InitList();
		// Order: InitList clears the outgoing view, the new view is assigned, ClearScrollListAll
		// clears every active child view, then the first page is drawn. Normal tabs pass -1, arena
		// tabs pass 1 and raid tabs pass 2.
		m_CurrentRankingScript = GetComponentInChildren<RankingViewAlliance>();

		ClearScrollListAll();

		// 1ページ目描画
		StartCoroutine(m_CurrentRankingScript.SetRankingView(-1));
	}
	private void TapPersonalAll()
	{
		// 通常のタイトルに変更。
		ChangeNormalTitle();

		// リストの初期化
		InitList();
		m_CurrentRankingScript = GetComponentInChildren<RankingViewPersonalAll>();

		ClearScrollListAll();

		// 1ページ目描画
		StartCoroutine(m_CurrentRankingScript.SetRankingView(-1));
	}
	private void TapPersonalAttack()
	{
		// 通常のタイトルに変更。
		ChangeNormalTitle();

		// リストの初期化
		InitList();
		m_CurrentRankingScript = GetComponentInChildren<RankingViewPersonalAttack>();

		ClearScrollListAll();

		// 1ページ目描画
		StartCoroutine(m_CurrentRankingScript.SetRankingView(-1));
	}
	private void TapPersonalDefense()
	{
		// 通常のタイトルに変更。
		ChangeNormalTitle();
		
		// リストの初期化
		InitList();
		m_CurrentRankingScript = GetComponentInChildren<RankingViewPersonalDefense>();

		ClearScrollListAll();

		// 1ページ目描画
		StartCoroutine(m_CurrentRankingScript.SetRankingView(-1));
	}
	/// <summary>
	/// The nation tab keeps whatever title is showing, because it does not call ChangeNormalTitle.
	/// </summary>
	private void TapNationTab()
	{
		// リストの初期化
		InitList();
		m_CurrentRankingScript = GetComponentInChildren<RankingViewNation>();

		ClearScrollListAll();

		// 1ページ目描画
		StartCoroutine(m_CurrentRankingScript.SetRankingView(-1));
	}
	private void TapArena()
	{
		// リストの初期化
		InitList();
		// Arena tabs set the network mode before drawing, so the view's requests use arena data.
		RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.ARENA;
		m_CurrentRankingScript = GetComponentInChildren<RankingViewArena>();

		ClearScrollListAll();

		// 1ページ目描画
		StartCoroutine(m_CurrentRankingScript.SetRankingView(1));
	}
	private void TapArenaLastWeek()
	{
		// リストの初期化
		InitList();
		RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.ARENA;
		m_CurrentRankingScript = GetComponentInChildren<RankingViewArenaLastWeek>();

		ClearScrollListAll();

		// 1ページ目描画
		StartCoroutine(m_CurrentRankingScript.SetRankingView(1));
	}

	private void TapRaidTab()
	{
		// リストの初期化
		InitList();
		// Raid tabs switch the network mode to RAID before drawing in the same way.
		RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.RAID;
		m_CurrentRankingScript = GetComponentInChildren<RankingViewRaid>();

		ClearScrollListAll();

		// 1ページ目描画
		StartCoroutine(m_CurrentRankingScript.SetRankingView(2));
	}
	private void TapRaidTabLastWeek()
	{
		// リストの初期化
		InitList();
		RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.RAID;
		m_CurrentRankingScript = GetComponentInChildren<RankingViewRaidLastWeek>();

		ClearScrollListAll();

		// 1ページ目描画
		StartCoroutine(m_CurrentRankingScript.SetRankingView(2));
	}

	//=========================================
	// メニュー開け閉めの処理
	//=========================================
	private void TapMenu()
	{
		if (m_OuterUI != null)
		{
			return;
		}

		UICommon comUI = GetComponent<UICommon>();
		if (comUI)
		{
			// Forwards the press to UICommon by message name.
			comUI.SendMessage("PushOtherButton");
		}

		m_OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
		if (m_OuterUI == null)
		{
			return;
		}
	}
	
	//=========================================
	// メニューボタンから遷移する
	//=========================================
	private void TapCity()
	{
		// Input is locked before the city message is sent, so further taps during the transition
		// are ignored. This is also the error fallback in CoStart, CoNation and CoAll.
		UICommon comUI = GetComponent(typeof(UICommon)) as UICommon;
		if (comUI)
		{
			if (m_uiManager)
			{
				m_uiManager.LockInput();
			}
			comUI.SendMessage("PushCityButton");
		}
	}
	
	/// <summary>
	/// Same locking pattern as TapCity, with the unit button message.
	/// </summary>
	private void TapUnit()
	{
		UICommon comUI = GetComponent(typeof(UICommon)) as UICommon;
		if (comUI)
		{
			if (m_uiManager)
			{
				m_uiManager.LockInput();
			}
			comUI.SendMessage("PushUnitButton");
		}
	}
	
	private void TapMap()
	{
		UICommon comUI = GetComponent(typeof(UICommon)) as UICommon;
		if (comUI)
		{
			if (m_uiManager)
			{
				m_uiManager.LockInput();
			}
			comUI.SendMessage("PushMapButton");
		}
	}

	/// <summary>
	/// フェードアウトの完了を待機する。
	/// </summary>
	/// <param name="next_scene">次のシーンの名称</param>
	/// <returns>IEnumerator</returns>
	protected IEnumerator WaitFadeOut(string next_scene)
	{
		// プリフェッチ開始
		CNetworkPrefetch.instance.Prefetch(next_scene);

		if (UIManager.instance)
		{
			// 操作封印
			UIManager.instance.LockInput();
		}

		// フェードさせてみる
		FadeManager.BlackOut(0.2f);

		// フェードアウトさせてみる
		yield return new WaitForSeconds(0.2f);

		// 次のシーンに遷移する
		SceneTransitionScript.LoadLevel(next_scene);
	}

	private void TapReturn()
	{
		// Return stores the Duel transition even though it goes to ArenaTop, so the next screen
		// reads the arena duel state.
		AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Duel);
		StartCoroutine(WaitFadeOut("ArenaTop"));
	}

	private void TapDuel()
	{
		AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Duel);
		StartCoroutine(WaitFadeOut("DuelList"));
	}

	private void TapRaid()
	{
		AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Raid);
		// The raid transition is stored so that a later return to this screen opens in raid mode.
		StartCoroutine(WaitFadeOut("RaidList"));
	}

	//=========================================
	// 検索処理
	//=========================================
	private void PushSearchOkButton()
	{
		// The entered text is copied into the label, so reopening the window prefills it.
		// SearchEnter searches without updating the label or closing the window.
		SetSearchText(m_TextFieldSearch.Text);
		StartCoroutine(m_CurrentRankingScript.Search(m_TextFieldSearch.Text));
		CloseSearchWindow();
	}

	private void SearchEnter()
	{
		StartCoroutine(m_CurrentRankingScript.Search(m_TextFieldSearch.Text));
	}

	private void PushBackButton()
	{
		CloseSearchWindow();
	}

	private void PushSearchCloseButton()
	{
		CloseSearchWindow();
	}

	private void PushSearchCancelButton()
	{
		CloseSearchWindow();
	}

	/// <summary>
	/// Every close unregisters the back handler that TapSearchButton registered when it opened the
	/// window.
	/// </summary>
	private void CloseSearchWindow()
	{
		m_SearchWindow.Close();
		QuitManager.UnregisterBackDelegate(PushBackButton);
	}

	private void TapSearchButton()
	{
		// Prefills the field with the last confirmed search word.
		m_TextFieldSearch.Text = m_TextSearchText.Text;
		m_SearchWindow.Open();
		QuitManager.RegisterBackDelegate(PushBackButton);
	}

	private void SetSearchText(string search_word)
	{
		m_TextSearchText.Text = search_word;
	}

	private void ResetSearchText()
	{
		SetSearchText(string.Empty);
	}

	//=========================================
	// スライダー制御
	//=========================================
	private void ArrowSliderUnActiveAll()
	{
		// Hides the sliders of the alliance view, the three personal views and every event view
		// found under this object. The other views are not touched.
		RankingViewAlliance alliance = GetComponentInChildren<RankingViewAlliance>();
		alliance.m_ArrowSlider.SetActive(false);

		RankingViewPersonalAll personalAll= GetComponentInChildren<RankingViewPersonalAll>();
		personalAll.m_ArrowSlider.SetActive(false);

		RankingViewPersonalAttack personalAtk = GetComponentInChildren<RankingViewPersonalAttack>();
		personalAtk.m_ArrowSlider.SetActive(false);

		RankingViewPersonalDefense personalDef = GetComponentInChildren<RankingViewPersonalDefense>();
		personalDef.m_ArrowSlider.SetActive(false);

		RankingViewEvent[]	events = GetComponentsInChildren<RankingViewEvent>();
		for (int i = 0; i < events.Length; i++)
		{
			RankingViewEvent	eve = events[i];
			eve.m_ArrowSlider.SetActive(false);
		}
	}

	private void ClearScrollListAll()
	{
		// Without the includeInactive flag, GetComponentsInChildren returns only active views, so
		// inactive ones keep their lists.
		RankingViewBase[] allRanking = GetComponentsInChildren<RankingViewBase>();
		foreach (RankingViewBase r in allRanking)
		{
			if (r == null)
			{
				continue;
			}
			r.ClearScrollList();
		}
	}

	//=========================================
	// リスト初期化
	//=========================================
	private void InitList()
	{
		// Clears only the current view. The tab handlers follow this with ClearScrollListAll.
		if (m_CurrentRankingScript != null)
		{
			m_CurrentRankingScript.ClearScrollList();
		}
	}

	//-------------------------------
	private void	TapEvent(int i)
	{
		// The title is set from the event's type, then the usual clear, assign and draw sequence
		// follows. TapEvent0 to TapEvent4 map buttons to indices 0 to 4.
		ChangeEventTitle(GetEventFromIndex(i).m_SimData.type);

		// リストの初期化
		InitList();
		m_CurrentRankingScript = GetEventViewFromIndex(i);

		ClearScrollListAll();

		// 1ページ目描画
		StartCoroutine(m_CurrentRankingScript.SetRankingView(-1));
	}
	private void TapEvent0()
	{
		TapEvent(0);
	}
	private void TapEvent1()
	{
		TapEvent(1);
	}
	private void TapEvent2()
	{
		TapEvent(2);
	}
	private void TapEvent3()
	{
		TapEvent(3);
	}
	private void TapEvent4()
	{
		TapEvent(4);
	}

	//-------------------------------
	private void	SetNationMode(NATION_MODE mode)
	{
		// Every call drops the event objects first. They come back only when InitialSetup runs
		// again.
		ClearEvents();

		// 3フラグOFFのときは押せない
		if (! AppGlobal.IsEnableNvNMode())
		{
			m_BtnNation.gameObject.SetActive(false);
			m_BtnAll.gameObject.SetActive(false);
			RankingNetAccessScript.Nation = RankingNetAccessScript.NATION_MODE.ALL;
			m_NationMode = NATION_MODE.ALL;
			m_SearchObj.SetActive(true);

			return;
		}
		switch (mode)
		{
		case NATION_MODE.ALL:
		// Unlisted values behave like ALL.
		default:
			m_BtnNation.gameObject.SetActive(true);
			m_BtnAll.gameObject.SetActive(false);
			RankingNetAccessScript.Nation = RankingNetAccessScript.NATION_MODE.ALL;
			m_NationMode = NATION_MODE.ALL;
			m_SearchObj.SetActive(true);
			break;
		case NATION_MODE.NATION:
			m_BtnAll.gameObject.SetActive(true);
			m_BtnNation.gameObject.SetActive(false);
			RankingNetAccessScript.Nation = RankingNetAccessScript.NATION_MODE.NATION;
			m_NationMode = NATION_MODE.NATION;
			// Search is hidden while nation mode is active.
			m_SearchObj.SetActive(false);
			break;
		case NATION_MODE.NONE:
			m_BtnNation.gameObject.SetActive(false);
			m_BtnAll.gameObject.SetActive(false);
			RankingNetAccessScript.Nation = RankingNetAccessScript.NATION_MODE.ALL;
			m_NationMode = NATION_MODE.NONE;
			m_SearchObj.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Same request flow as Access, with an explicit type and extra arguments. TapNation passes 10,
	/// which InitialSetup maps to the nation view. On failure it goes to the city screen, otherwise
	/// it rebuilds through InitialSetup.
	/// </summary>
	private IEnumerator CoNation(int type)
	{
		// 重複実行チェック
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield break;
		}
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		m_LatestError = false;

		IndicatorView.Start();

		ServerWebAccessMain.Wakeup();
		// ランキングリクエスト
		ServerWebRequest req = RankingNetAccessScript.callDelegate(
			true,
			RankingRequestDlgt,
			ErrorDelegate,
			type,
			0,
			string.Empty,
			-1
			);
		ServerWebAccessMain.Request(req);

		// 完了待ち
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST) yield return null;

		// エラー待ち
		while (m_Mode == EXEC_MODE.EM_ERROR) yield return null;

		IndicatorView.Stop();

		if (m_LatestError)
		{
			// エラーならファーストタブを開く
			TapCity();
			yield break;
		}

		// 初期レイアウト
		yield return StartCoroutine(InitialSetup());
	}

	/// <summary>
	/// Same request flow as Access with default arguments, followed by the same error check and
	/// InitialSetup rebuild as CoNation.
	/// </summary>
	private IEnumerator CoAll()
	{
		// 重複実行チェック
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield break;
		}
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		m_LatestError = false;

		IndicatorView.Start();

		ServerWebAccessMain.Wakeup();
		// ランキングリクエスト
		ServerWebRequest req = RankingNetAccessScript.callDelegate(
			true,
			RankingRequestDlgt,
			ErrorDelegate
			);
		ServerWebAccessMain.Request(req);

		// 完了待ち
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST) yield return null;

		// エラー待ち
		while (m_Mode == EXEC_MODE.EM_ERROR) yield return null;

		IndicatorView.Stop();

		if (m_LatestError)
		{
			// エラーならファーストタブを開く
			TapCity();
			yield break;
		}

		// 初期レイアウト
		yield return StartCoroutine(InitialSetup());
	}

	private void TapNation()
	{
		// The mode is set first, which updates the network nation flag and clears the events. The
		// lists are cleared next, then the request starts.
		SetNationMode(NATION_MODE.NATION);

		// リストの初期化
		InitList();
		ClearScrollListAll();

		StartCoroutine(CoNation(10));
	}

	private void TapAll()
	{
		SetNationMode(NATION_MODE.ALL);

		// リストの初期化
		InitList();
		ClearScrollListAll();

		StartCoroutine(CoAll());
	}
}
