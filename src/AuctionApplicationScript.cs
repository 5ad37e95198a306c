/*
 * Runs the auction screen in one of three modes held in the static m_Mode. TOP shows the sell
 * list, which it fetches itself or adopts from a finished prefetch. SELL fetches the user's own
 * monster list, and BID fetches the bidding list. CoNetStart is the single refresh path: Start,
 * Restart, the page and mode buttons, the sort, filter and search windows and resuming from pause
 * all change the shared page, sort, filter or search fields first and then start it. It sends
 * those fields, copies the returned page numbers and list size back, hands the data to m_CardApp
 * and updates the empty-state objects, arrows, labels and page text. While m_Phase is INIT a
 * refresh blacks the screen and fades in afterwards, and any finished run, success or error, sets
 * it to EXEC.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AuctionApplicationScript : MonoBehaviour
{
	public enum PHASE
	{
		INIT,
		EXEC,
		EXIT,
	}
	PHASE m_Phase;
	
	/// <summary>
	/// Which list the screen shows; TapMode01 and TapMode02 rotate through these values in opposite
	/// directions.
	/// </summary>
	public enum MODE
	{
		TOP,
		SELL,
		BID,
	}
	public static int m_MyDp = 0;
	/// <summary>
	/// Static, so it outlives this component; init resets it to TOP before the first fetch.
	/// </summary>
	public static AuctionApplicationScript.MODE m_Mode = 0;

	public UIButton m_buttonSort = null;
	public UIButton m_buttonFilter = null;
	public SpriteText m_textMode01 = null;
	public SpriteText m_textMode02 = null;

	public int m_pageCurrent = 1;
	public UnityEngine.Camera m_UICamera = null;
	public SpriteText m_pageText = null;
	public int m_pageMax = 1;
	
	/// <summary>
	/// Row count of the current list: the array length for TOP and SELL, or the count returned by
	/// m_CardApp.Search for BID. It drives the empty-state objects and the arrows.
	/// </summary>
	public int m_listNum = 0;

	/// <summary>
	/// -1 with an empty keyword means no search; CoSearch sets 1 for a CARD result or 2 for a SKILL
	/// result.
	/// </summary>
	private int m_search_type = (-1);
	private string m_keyword = string.Empty;

	/// <summary>
	/// Initial selection handed to the sort and filter windows. initFilter sets these per mode, but
	/// the windows' results go into the m_sort_* and m_filter_* fields below instead.
	/// </summary>
	private int m_list_sort_type = 1;
	private int m_list_sort_key = 0;
	private int m_list_filter_race = 0;
	private int m_list_filter_rarity = 0;

	/// <summary>
	/// Values the list requests actually send; initFilter resets race and rarity to -1 when no
	/// filter is chosen.
	/// </summary>
	private int m_sort_type = 1;
	private int m_sort_key = 0;
	private int m_filter_race = (-1);
	private int m_filter_rarity = (-1);

	public UIScrollList m_ScrollList = null;
	public ArrowSliderScript m_ArrowSlider = null;

	public UIManager m_uiManager = null;
	protected GameObject m_OuterUI = null;

	public AuctionCardAppScript m_CardApp = null;

	public GameObject m_ObjectNoMoreBidNow = null;
	public GameObject m_ObjectNoMoreBid = null;
	public GameObject m_ObjectNoSellItem = null;

	public AuctionNetAccessScript m_NetAccess = null;

	/// <summary>
	/// One request object per list, reused across refreshes; WaitPrefetch can replace the sell-list
	/// one with the prefetched object.
	/// </summary>
	protected AuctionNS.CNetAuctionUserMonsterRequest m_NetAuctionUserMonsterRequest = new AuctionNS.CNetAuctionUserMonsterRequest();
	protected AuctionNS.CNetAuctionMonsterSellListRequest m_NetAuctionMonsterSellListRequest = new AuctionNS.CNetAuctionMonsterSellListRequest();
	protected AuctionNS.CNetAuctionBiddingListRequest m_NetAuctionBiddingListRequest = new AuctionNS.CNetAuctionBiddingListRequest();

	/// <summary>
	/// Last value passed to SetDPText and returned by GetUserDP; only the TOP response updates it.
	/// </summary>
	protected long m_UserDp = 0;

	public SpriteText m_UserDpText = null;
	
	public int m_User_BidNum = 0;
	public GameObject m_ListRightHeader = null;
	public GameObject m_ListRightHeaderBid = null;

	public GameObject m_SearchObj = null;
	public SystemText_ActiveScript m_SearchText = null;
	
	/// <summary>
	/// Must run before the first CoNetStart. It resets mode, search and filters so the first
	/// request goes out as TOP, page 1, unfiltered.
	/// </summary>
	void init ()
	{
		BGMManager.Play(BGMManager.RequestID.BGM_010);
	
		m_Mode = AuctionApplicationScript.MODE.TOP;
		
		initSearchFilter();
		
		SetMode(m_Mode);
	}
	
	void initSearch() {
        m_search_type = (-1);
        m_keyword = string.Empty;
		m_SearchText.Text = m_keyword;
	}
	
	/// <summary>
	/// Reads m_Mode, so callers set the new mode first. SELL seeds the sort window with key 3 and
	/// type 1, and every other mode with 0 and 0. The values actually sent reset to key 0, type 1
	/// and no race or rarity filter.
	/// </summary>
	void initFilter() {
		if (m_Mode == MODE.SELL) {
			m_list_sort_key = 3;
			m_list_sort_type = 1;
		}
		else {
			m_list_sort_key = 0;
			m_list_sort_type = 0;
		}
		
		m_list_filter_race = 0;
		m_list_filter_rarity = 0;
	
        m_sort_type = 1;
        m_sort_key = 0;
        m_filter_race = (-1);
        m_filter_rarity = (-1);
	}
	
	/// <summary>
	/// Full reset used on entry and on every mode switch, so a new mode always starts from page 1
	/// with no search.
	/// </summary>
	void initSearchFilter() {
		initSearch();
		initFilter();
		
		m_pageCurrent = 1;
	}

	/// <summary>
	/// Polls once per frame until the shared prefetch leaves BUSY, then takes
	/// CAuctionPrefetch.s_Result as the sell-list request itself. Its response is then read below
	/// exactly as if this screen had made the call, and Reset runs only after the result is taken.
	/// </summary>
	IEnumerator WaitPrefetch()
	{
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY) {
			yield return null;
		}
		m_NetAuctionMonsterSellListRequest = CAuctionPrefetch.s_Result;
		CommonPrefetch.Reset();
	}
	
    // ネット通信開始
    protected IEnumerator CoNetStart(System.Action onError=null)
    {
		// Only while m_Phase is INIT is the screen blacked out; later refreshes keep the current
		// list visible while loading.
		if (m_Phase == PHASE.INIT) {
			FadeManager.SetBlack();
		}

		// 各リストから入ってきた時に値を直で参照すると追いつかないので、値をクリア
		m_ObjectNoMoreBidNow.SetActive(false);
		m_ObjectNoMoreBid.SetActive(false);
		m_ObjectNoSellItem.SetActive(false);

        // Each branch re-shows at most one of the three objects hidden above, and an error leaves
        // all of them hidden.
        if (m_Mode == MODE.TOP) {
			// Any prefetch state other than IDLE is consumed instead of sending a new request.
			// With no m_NetAccess and no prefetch, the previous response object is checked and
			// used as it is.
			if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE) {
				yield return StartCoroutine(WaitPrefetch());
			}
			else if (m_NetAccess) {
	            m_NetAuctionMonsterSellListRequest.Init(m_sort_key, m_sort_type, m_filter_race, m_filter_rarity, m_pageCurrent, m_search_type, m_keyword);
	            yield return StartCoroutine(m_NetAccess.Access(m_NetAuctionMonsterSellListRequest));
			}
            // On error, onError runs (CoSearch passes RestoreSearch to undo its changes) and the
            // fade is removed at once. The page fields, card view, labels and page text keep their
            // previous state.
            if (m_NetAuctionMonsterSellListRequest.IsError()) {
				if (onError != null) {
					onError();
				}
				FadeManager.BlackIn(0);
				m_Phase = PHASE.EXEC;
                yield break;
            }
			
            // サーバー時間を保存
            ServerWebAccessMain.ServerTime = m_NetAuctionMonsterSellListRequest.ResponseData.data.server_tm;

            // The page shown comes from the response, not from the value that was requested.
            m_pageCurrent = m_NetAuctionMonsterSellListRequest.ResponseData.data.page_current;
            m_pageMax = m_NetAuctionMonsterSellListRequest.ResponseData.data.page_max;
            m_listNum = m_NetAuctionMonsterSellListRequest.ResponseData.data.sell_monsters.Length;

			m_User_BidNum = m_NetAuctionMonsterSellListRequest.ResponseData.data.user_bid_num;
			
            if (m_CardApp != null) {
                m_CardApp.Init(m_NetAuctionMonsterSellListRequest.ResponseData.data);
            }

            SetDPText(m_NetAuctionMonsterSellListRequest.ResponseData.data.dp);
			
			// 出品数が0だったら抽選導線を出す
			if (m_listNum <= 0) {
                m_ObjectNoMoreBid.SetActive(true);
			}
			
			// 複数出品なら矢印を出す
			if (m_listNum > 4) {
				// TOP shows the arrows from 5 rows up: 4 rows hide them and 5 show them. SELL and
				// BID switch at 3 rows instead.
				m_ArrowSlider.gameObject.SetActive(true);
			}
			else {
				m_ArrowSlider.gameObject.SetActive(false);
			}
        }
        else if (m_Mode == MODE.SELL) {
			if (m_NetAccess) {
	            m_NetAuctionUserMonsterRequest.Init(m_sort_key, m_sort_type, m_filter_race, m_filter_rarity, m_pageCurrent, m_search_type, m_keyword);
	            yield return StartCoroutine(m_NetAccess.Access(m_NetAuctionUserMonsterRequest));
			}
            // Same error path as the TOP branch.
            if (m_NetAuctionUserMonsterRequest.IsError()) {
				if (onError != null) {
					onError();
				}
				FadeManager.BlackIn(0);
                m_Phase = PHASE.EXEC;
                yield break;
            }
            
            // サーバー時間を保存
            ServerWebAccessMain.ServerTime = m_NetAuctionUserMonsterRequest.ResponseData.data.server_tm;

            m_pageCurrent = m_NetAuctionUserMonsterRequest.ResponseData.data.page_current;
            m_pageMax = m_NetAuctionUserMonsterRequest.ResponseData.data.page_max;
            m_listNum = m_NetAuctionUserMonsterRequest.ResponseData.data.monsters.Length;
            
            if (m_CardApp != null) {
                m_CardApp.Init(m_NetAuctionUserMonsterRequest.ResponseData.data);
            }
            
			// 出品数が0だったら売却導線を出す
			if (m_listNum <= 0) {
                m_ObjectNoSellItem.SetActive(true);
			}
			
			// 複数出品なら矢印を出す
			if (m_listNum > 2) {
				m_ArrowSlider.gameObject.SetActive(true);
			}
			else {
				m_ArrowSlider.gameObject.SetActive(false);
			}
        }
        else if (m_Mode == MODE.BID) {
			if (m_NetAccess) {
	            m_NetAuctionBiddingListRequest.Init();
	            yield return StartCoroutine(m_NetAccess.Access(m_NetAuctionBiddingListRequest));
			}
            if (m_NetAuctionBiddingListRequest.IsError()) {
				if (onError != null) {
					onError();
				}
				FadeManager.BlackIn(0);
                m_Phase = PHASE.EXEC;
                yield break;
            }
			
            // Reset first so that a null m_CardApp leaves the count at 0 and shows the empty-state
            // object. Otherwise the count is what m_CardApp.Search keeps under the current search
            // fields.
            m_listNum = 0;
            if (m_CardApp != null) {
                m_CardApp.Init(m_NetAuctionBiddingListRequest.ResponseData.data);
				m_listNum = m_CardApp.Search(m_search_type, m_keyword);
            }
			
            // サーバー時間を保存
            ServerWebAccessMain.ServerTime = m_NetAuctionBiddingListRequest.ResponseData.data.server_tm;
			
            // The bidding list is not paged, so the page text reads 1/1 in this mode.
            m_pageCurrent = 1;
            m_pageMax = 1;
			
			// 入札中が0だったらオークション導線を出す
			if (m_listNum <= 0) {
                m_ObjectNoMoreBidNow.SetActive(true);
			}
			
			// 複数入札中なら矢印を出す
			if (m_listNum > 2) {
				m_ArrowSlider.gameObject.SetActive(true);
			}
			else {
				m_ArrowSlider.gameObject.SetActive(false);
			}
        }
		
		// Labels, header and search box are switched to m_Mode only after a successful fetch.
		SetMode(m_Mode);
		
        if (m_pageText != null) {
            // Shows current over max, e.g. 2/5.
            m_pageText.Text = string.Format("{0}/{1}",
                                            m_pageCurrent.ToString(),
                                            m_pageMax.ToString());
        }
		
        // 移動を戻しておく
        m_ScrollList.ScrollPosition = 0.0f;
		
		if (m_Phase == PHASE.INIT) {
			// The wait equals the fade length, so EXEC is set only once the fade-in has finished.
			FadeManager.BlackIn(0.2f); yield return new WaitForSeconds(0.2f);
		}
		
        m_Phase = PHASE.EXEC;
    }
	
	// 検索条件等の保存
	int m_oPageCurrent;
	string m_oKeyword;
	string m_oSearchText;
	int m_oSearch_type;
	
	/// <summary>
	/// Snapshot taken by CoSearch before it changes anything; RestoreSearch puts it back when that
	/// search's request fails. Sort and filter fields are not part of it.
	/// </summary>
	void SaveSearch() {
		m_oPageCurrent = m_pageCurrent;
		m_oKeyword = m_keyword;
		m_oSearchText = m_SearchText.Text;
		m_oSearch_type = m_search_type;
	}
	void RestoreSearch() {
		m_pageCurrent = m_oPageCurrent;
		m_keyword = m_oKeyword;
		m_SearchText.Text = m_oSearchText;
		m_search_type = m_oSearch_type;
	}
	
	/// <summary>
	/// Shows the search window and waits a frame at a time while its status is INIT. CANCEL and
	/// CLOSE change nothing, and any other status starts a new search from page 1 with the window's
	/// string as keyword. A result other than CARD or SKILL keeps the previous m_search_type.
	/// </summary>
	IEnumerator CoSearch() {
		GameObject window = Instantiate(ResourceManager.Load("SIM/Auction/Prefabs/SearchWindow")) as GameObject;
		if (window == null) yield break;
		SceneManager.AppendSceneRoot(window);
		
		SearchWindowScript script = window.GetComponent<SearchWindowScript>();
		if (script == null) yield break;		
		while (script.Status == SearchWindowScript.STATUS.INIT) {
			yield return null;
		}
		
		SearchWindowScript.STATUS result = script.Status;		
		Destroy(window);
		
		switch (result) {
		case SearchWindowScript.STATUS.CANCEL:
		case SearchWindowScript.STATUS.CLOSE:
			break;
		default:
			SaveSearch();
			m_pageCurrent = 1;
			m_keyword = script.GetString();
			m_SearchText.Text = m_keyword;
			if (script.Status == SearchWindowScript.STATUS.CARD) {
				m_search_type = 1;
			}
			else if (script.Status == SearchWindowScript.STATUS.SKILL) {
				m_search_type = 2;
			}
			StartCoroutine(CoNetStart(RestoreSearch));
			break;
		}
	}
	
	void TapSearchButton() {
		StartCoroutine(CoSearch());
	}
	
	/// <summary>
	/// Same window flow as CoSearch. The window starts on m_list_sort_key and m_list_sort_type, and
	/// a confirmed choice sets the sent sort key and order and reloads page 1 without any rollback
	/// on error.
	/// </summary>
	IEnumerator CoSort() {
		GameObject window = Instantiate(ResourceManager.Load("SIM/Auction/Prefabs/SortWindow")) as GameObject;
		if (window == null) yield break;
		SceneManager.AppendSceneRoot(window);
		
		SortWindowManagerScript script = window.GetComponent<SortWindowManagerScript>();
		if (script == null) yield break;
		
		script.Init(m_list_sort_key, m_list_sort_type);
		while (script.Status == SortWindowManagerScript.STATUS.INIT) {
			yield return null;
		}
		
		SortWindowManagerScript.STATUS result = script.Status;
		
		Destroy(window);
		
		switch (result) {
		case SortWindowManagerScript.STATUS.CANCEL:
		case SortWindowManagerScript.STATUS.CLOSE:
			break;
		default:
			m_pageCurrent = 1;
			m_sort_key = script.GetConditionsId();
			m_sort_type = script.GetOrderId();
			StartCoroutine(CoNetStart());
			break;
		}
	}
	
	void TapSort() {
		StartCoroutine(CoSort());
	}
	
	/// <summary>
	/// Seeded with m_list_filter_race and m_list_filter_rarity. A confirmed choice replaces the
	/// sent race and rarity filters and reloads page 1.
	/// </summary>
	IEnumerator CoFilter() {
		GameObject window = Instantiate(ResourceManager.Load("SIM/Auction/Prefabs/FilterWindow")) as GameObject;
		if (window == null) yield break;
		SceneManager.AppendSceneRoot(window);
		
		FilterWindowManagerScript script = window.GetComponent<FilterWindowManagerScript>();
		if (script == null) yield break;

		script.Init(m_list_filter_race, m_list_filter_rarity);
		while (script.Status == FilterWindowManagerScript.STATUS.INIT) {
			yield return null;
		}
		
		FilterWindowManagerScript.STATUS result = script.Status;		
		// Read before Destroy, while the window still exists.
		int raceId	= script.GetRaseId();
		int rarityId= script.GetRarityId();
		
		Destroy(window);
		
		switch (result) {
		case FilterWindowManagerScript.STATUS.CANCEL:
		case FilterWindowManagerScript.STATUS.CLOSE:
			break;
		default:
			m_pageCurrent = 1;
			
			m_filter_race = raceId;
			m_filter_rarity = rarityId;
			
			StartCoroutine(CoNetStart());
			break;
		}
	}
	
	void TapFilter() {
		StartCoroutine(CoFilter());
	}
	
	/// <summary>
	/// Refreshes with the current mode, page and criteria and no error callback.
	/// </summary>
	public void Restart() {
		StartCoroutine(CoNetStart());
	}
	
	/// <summary>
	/// Called from init and after each successful fetch.
	/// </summary>
	void SetMode(MODE mode) {	
		SetTextModeButton(mode);
		SetListRightHeader(mode);
		SetSearchEnable(mode);
	}
	
	/// <summary>
	/// Each string id goes with the mode that button switches to, following TapMode01 and
	/// TapMode02: 1011 for BID, 1012 for SELL and 1074 for TOP.
	/// </summary>
	void SetTextModeButton(MODE mode) {
		switch(mode){
			case MODE.TOP:
				m_textMode01.Text = MLTable.GetString(1011);
				m_textMode02.Text = MLTable.GetString(1012);
				break;
			case MODE.SELL:
				m_textMode01.Text = MLTable.GetString(1074);
				m_textMode02.Text = MLTable.GetString(1011);
				break;
			case MODE.BID:
				m_textMode01.Text = MLTable.GetString(1012);
				m_textMode02.Text = MLTable.GetString(1074);
				break;
			}
	}
	
	/// <summary>
	/// SELL shows m_ListRightHeader; TOP and BID both show m_ListRightHeaderBid.
	/// </summary>
	void SetListRightHeader(MODE mode){
		switch(mode) {
			case MODE.TOP:
				m_ListRightHeader.SetActive(false);
				m_ListRightHeaderBid.SetActive(true);
				break;
			case MODE.SELL:
				m_ListRightHeader.SetActive(true);
				m_ListRightHeaderBid.SetActive(false);
				break;
			case MODE.BID:
				m_ListRightHeader.SetActive(false);
				m_ListRightHeaderBid.SetActive(true);
				break;
		}
	}
	
	/// <summary>
	/// The search box is hidden only in BID, and initSearchFilter has already cleared the keyword
	/// before any switch to BID.
	/// </summary>
	void SetSearchEnable(MODE mode) {
		switch(mode) {
			default:
				m_SearchObj.SetActive(true);
				break;
			case MODE.BID:
				m_SearchObj.SetActive(false);
				break;
		}
	}

    // Use this for initialization
    void Start()
    {
		// Applies the app-wide orthographic size to this screen's UI camera before the first
		// fetch.
		m_UICamera.orthographicSize = AppGlobal.GetStandardOrthographicSize();

		init();

        // ネット開始
        StartCoroutine(CoNetStart());
    }

	void TapMenu()
	{
		// Returns early while m_OuterUI is set, so repeated taps send no further message.
		if (m_OuterUI != null) return;

		UICommon ui_common = GetComponent<UICommon>();
		if (ui_common) {
			ui_common.SendMessage("PushOtherButton");
		}
		
		m_OuterUI = FindObjectOfType(typeof(GenericWindow)) as GameObject;
		if (m_OuterUI == null) return;
	}

	/// <summary>
	/// Input is locked before the message is sent, so no other tap is handled during the move.
	/// Without a UICommon nothing happens.
	/// </summary>
	public void TapCity()
	{
		UICommon ui_common = GetComponent<UICommon>();
		if (ui_common) {
			if (m_uiManager) {
				m_uiManager.LockInput();
			}
			ui_common.SendMessage("PushCityButton");
		}
	}
	
	/// <summary>
	/// Steps back one page. On page 1 the count would drop to 0, so it is put back to 1 and no
	/// request is sent: page 3 loads page 2, and page 1 stays put.
	/// </summary>
	void TapBefore() {
		m_pageCurrent--;
		if (m_pageCurrent <= 0) {
			m_pageCurrent = 1;
		}
		else {
			StartCoroutine(CoNetStart());
		}
	}
	
	/// <summary>
	/// Mirror of TapBefore, clamped at m_pageMax. With 5 pages, page 4 loads page 5, and page 5
	/// stays at 5 without a request.
	/// </summary>
	void TapNext() {
		m_pageCurrent++;
		if (m_pageCurrent > m_pageMax) {
			m_pageCurrent = m_pageMax;
		}
		else {
			StartCoroutine(CoNetStart());
		}
	}
	
	/// <summary>
	/// Reloads only when not already on page 1.
	/// </summary>
	void TapFirst() {
		if(m_pageCurrent > 1){
			m_pageCurrent = 1;
        	StartCoroutine(CoNetStart());
		}
	}
	
	/// <summary>
	/// Reloads only when not already on the last page.
	/// </summary>
	void TapLast() {
		if(m_pageCurrent < m_pageMax){
			m_pageCurrent = m_pageMax;
        	StartCoroutine(CoNetStart());
		}
	}
	
	/// <summary>
	/// Rotates TOP to BID, BID to SELL and SELL to TOP. Sort and filter buttons are hidden only for
	/// BID, and m_Mode changes before initSearchFilter because initFilter reads it.
	/// </summary>
	void TapMode01() {
		switch(m_Mode) {
			case MODE.TOP:
				m_buttonSort.gameObject.SetActive(false);
				m_buttonFilter.gameObject.SetActive(false);
				m_Mode = MODE.BID;
				initSearchFilter();				
                StartCoroutine(CoNetStart());
				break;
			case MODE.SELL:
                m_buttonSort.gameObject.SetActive(true);
                m_buttonFilter.gameObject.SetActive(true);
                m_Mode = MODE.TOP;
				initSearchFilter();
                StartCoroutine(CoNetStart());
				break;
			case MODE.BID:
                m_buttonSort.gameObject.SetActive(true);
                m_buttonFilter.gameObject.SetActive(true);
                m_Mode = MODE.SELL;
				initSearchFilter();
                StartCoroutine(CoNetStart());
				break;
		}
	}
	
	/// <summary>
	/// Rotates the other way: TOP to SELL, SELL to BID and BID to TOP, with the same button and
	/// reset rules as TapMode01.
	/// </summary>
	void TapMode02() {
		switch(m_Mode) {
			case MODE.TOP:
                m_buttonSort.gameObject.SetActive(true);
                m_buttonFilter.gameObject.SetActive(true);
                m_Mode = MODE.SELL;
				initSearchFilter();
                StartCoroutine(CoNetStart());
				break;
			case MODE.SELL:
				m_buttonSort.gameObject.SetActive(false);
				m_buttonFilter.gameObject.SetActive(false);
                m_Mode = MODE.BID;
				initSearchFilter();
                StartCoroutine(CoNetStart());
				break;
			case MODE.BID:
                m_buttonSort.gameObject.SetActive(true);
                m_buttonFilter.gameObject.SetActive(true);
                m_Mode = MODE.TOP;
				initSearchFilter();
                StartCoroutine(CoNetStart());
				break;
		}
	}
	
	
	/// <summary>
	/// Requests the next scene's prefetch and locks input. It then fades to black over 0.2 s and
	/// only after that loads the scene.
	/// </summary>
	IEnumerator WaitFadeOut(string next_scene) {
		CNetworkPrefetch.instance.Prefetch(next_scene);

		if (m_uiManager) {
			m_uiManager.LockInput();
		}
		
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		
		SceneTransitionScript.LoadLevel(next_scene);
	}

	/// <summary>
	/// Stores the value for GetUserDP and shows it with group separators, e.g. 1234567 as 1,234,567
	/// under an English culture.
	/// </summary>
	public void SetDPText(long num)
	{
		m_UserDp = num;
		m_UserDpText.Text = string.Format("{0:N0}", num);
	}

	public long GetUserDP()
	{
		return m_UserDp;
	}

    // 休止から復帰する時に呼ばれる
    // 戻る時は必ず初期化しているので更新のみ
    void OnApplicationPause(bool pause)
    {
        // Refreshes only on resume (pause false), not when pausing.
        if (!pause) {
            StartCoroutine(CoNetStart());
        }
    }
}
