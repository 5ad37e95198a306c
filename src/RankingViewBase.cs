/*
 * Shared engine for the ranking lists. Access sends a ranking request and waits until
 * RankingRequestDlgt stores the response. The paging, search and refresh coroutines then rebuild
 * the list through SetUp, which calls the subclass's InitList and scrolls to the highlighted line.
 * m_Mode blocks overlapping requests, and m_LatestError, cleared at the start of each request,
 * decides whether the old list is kept.
 */
using System.Collections;
using UnityEngine;

public class RankingViewBase : MonoBehaviour
{
	protected enum EXEC_MODE : byte
	{
		EM_NORMAL,
		EM_SERVER_REQUEST,
		EM_ERROR,
		EM_MAX
	}

	protected EXEC_MODE m_Mode;

	/// <summary>
	/// Set by either error path during a request; callers skip rebuilding the list when it is true
	/// after Access finishes.
	/// </summary>
	protected bool m_LatestError;

	/// <summary>
	/// Last successful response; a failed request leaves the previous one in place.
	/// </summary>
	protected RankingNetAccessScript.RankingResponse m_rankingRespData;

	public UIManager m_uiManager;

	public GameObject m_PrefabListRanking;

	public UIScrollList m_ScrollList;

	public GameObject m_ArrowSlider;

	public SpriteText m_PageNum;

	protected virtual void InitList()
	{
	}

	protected virtual float OneLineScrollSize()
	{
		return 0f;
	}

	protected virtual int HitScrollLineOffset()
	{
		return 0;
	}

	public virtual int GetRankingType()
	{
		return 0;
	}

	protected virtual int GetRankingListItemNum()
	{
		return 0;
	}

	private void ErrorDelegate(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		m_LatestError = true;
	}

	/// <summary>
	/// Returns at once if a request is already running. Otherwise it shows the indicator, issues
	/// the request and yields each frame until RankingRequestDlgt sets m_Mode back to EM_NORMAL.
	/// </summary>
	public IEnumerator Access(int type, int page, string name = "", int force_mode = -1)
	{
		if (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield break;
		}
		m_Mode = EXEC_MODE.EM_SERVER_REQUEST;
		m_LatestError = false;
		IndicatorView.Start();
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = RankingNetAccessScript.callDelegate(true, RankingRequestDlgt, ErrorDelegate, type, page, name, force_mode);
		ServerWebAccessMain.Request(req);
		while (m_Mode == EXEC_MODE.EM_SERVER_REQUEST)
		{
			yield return null;
		}
		while (m_Mode == EXEC_MODE.EM_ERROR)
		{
			yield return null;
		}
		IndicatorView.Stop();
	}

	protected CIResponse RankingRequestDlgt(ServerWebRequest req)
	{
		RankingNetAccessScript.RankingResponse rankingResponse = new RankingNetAccessScript.RankingResponse();
		// A finished request without error is parsed; otherwise the transport error is copied into
		// the response.
		if (req.isDone && req.error == null)
		{
			RankingNetAccessScript.Parse(req.stReturn, rankingResponse);
		}
		else
		{
			rankingResponse.error = req.error;
			m_LatestError = true;
		}
		// Only a zero res_code together with an error equal to string.Empty replaces
		// m_rankingRespData.
		if (rankingResponse.res_code == 0 && rankingResponse.error == string.Empty)
		{
			m_rankingRespData = rankingResponse;
		}
		else
		{
			m_LatestError = true;
		}
		// Resetting the mode here is what ends the wait loop in Access, on success and on failure
		// alike.
		m_Mode = EXEC_MODE.EM_NORMAL;
		return rankingResponse;
	}

	protected SIM_RankingCommon GetRankingCommon()
	{
		if (m_rankingRespData == null)
		{
			return null;
		}
		return m_rankingRespData.m_data.ranking_common;
	}

	private void SetUp()
	{
		InitList();
		if (GetRankingCommon() != null)
		{
			ScrollListInSearchHitPos();
		}
	}

	/// <summary>
	/// Requests page + 1 only while it is within page_max: on page 3 of 5 it fetches page 4, and on
	/// page 5 it does nothing. The list is cleared and rebuilt only if the request succeeded.
	/// </summary>
	public IEnumerator NextPage()
	{
		if (GetRankingCommon() == null)
		{
			yield break;
		}
		int page = GetRankingCommon().page + 1;
		int page_max = GetRankingCommon().page_max;
		if (page <= page_max)
		{
			yield return StartCoroutine(Access(GetRankingType(), page));
			if (!m_LatestError)
			{
				m_ScrollList.ClearList(true);
				SetUp();
			}
		}
	}

	public IEnumerator BeforePage()
	{
		if (GetRankingCommon() == null)
		{
			yield break;
		}
		// From page 1 this gives 0, which is below 1, so no request is made.
		int page = GetRankingCommon().page - 1;
		if (page >= 1)
		{
			yield return StartCoroutine(Access(GetRankingType(), page));
			if (!m_LatestError)
			{
				m_ScrollList.ClearList(true);
				SetUp();
			}
		}
	}

	public IEnumerator FirstPage()
	{
		if (GetRankingCommon() == null)
		{
			yield break;
		}
		int page = 1;
		yield return StartCoroutine(Access(GetRankingType(), page));
		if (!m_LatestError)
		{
			m_ScrollList.ClearList(true);
			SetUp();
		}
	}

	public IEnumerator LastPage()
	{
		if (GetRankingCommon() == null)
		{
			yield break;
		}
		int page = GetRankingCommon().page_max;
		yield return StartCoroutine(Access(GetRankingType(), page));
		if (!m_LatestError)
		{
			m_ScrollList.ClearList(true);
			SetUp();
		}
	}

	/// <summary>
	/// Null or empty text is ignored. Otherwise it requests page 0 with the text as name, and
	/// rebuilds only on success with ranking_common present.
	/// </summary>
	public IEnumerator Search(string search_text)
	{
		if (search_text == null || search_text.Length <= 0)
		{
			yield break;
		}
		yield return StartCoroutine(Access(GetRankingType(), 0, search_text));
		if (!m_LatestError && GetRankingCommon() != null)
		{
			m_ScrollList.ClearList(true);
			SetUp();
		}
	}

	/// <summary>
	/// A negative blink_cursor_line leaves the scroll position as it is.
	/// </summary>
	private void ScrollListInSearchHitPos()
	{
		if (GetRankingCommon().blink_cursor_line >= 0)
		{
			m_ScrollList.ScrollToItem(GetRankingCommon().blink_cursor_line, 0f);
		}
	}

	private void TapBefore()
	{
		StartCoroutine(BeforePage());
	}

	private void TapNext()
	{
		StartCoroutine(NextPage());
	}

	private void TapFirst()
	{
		StartCoroutine(FirstPage());
	}

	private void TapLast()
	{
		StartCoroutine(LastPage());
	}

	/// <summary>
	/// Locks input and blacks the screen out over 0.2 seconds, the same time it waits before
	/// loading next_scene.
	/// </summary>
	protected IEnumerator WaitFadeOut(string next_scene)
	{
		CNetworkPrefetch.instance.Prefetch(next_scene);
		if ((bool)m_uiManager)
		{
			m_uiManager.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneTransitionScript.LoadLevel(next_scene);
	}

	/// <summary>
	/// Requests page 0 with no name, passing force_mode through, and rebuilds the list on success.
	/// </summary>
	public IEnumerator SetRankingView(int force_mode = -1)
	{
		yield return StartCoroutine(Access(GetRankingType(), 0, string.Empty, force_mode));
		if (!m_LatestError)
		{
			m_ScrollList.ClearList(true);
			SetUp();
		}
	}

	public void ClearScrollList()
	{
		m_ScrollList.ClearList(true);
	}

	/// <summary>
	/// Takes a response obtained elsewhere, without sending a request, and rebuilds the list from
	/// it.
	/// </summary>
	public void SetUp(RankingNetAccessScript.RankingResponse ranking)
	{
		m_rankingRespData = ranking;
		m_ScrollList.ClearList(true);
		SetUp();
	}
}
