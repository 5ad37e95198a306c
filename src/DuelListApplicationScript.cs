/*
 * Drives the arena duel list screen: on start it fades in from black, loads a page of opponents
 * from a pending prefetch or a fresh server request, fills the scroll list with one
 * DuelListItemScript per opponent and, if the player has not registered, offers to go to unit
 * editing. Update tracks the list's reload time each frame, swapping the prepare and ready texts
 * and disabling or re-enabling duel buttons as the countdown starts or ends. Tapping an opponent
 * runs one guarded flow that picks a normal, CP or refusal window from the remain and cp_remain
 * counts, then requests the battle and moves to the animation log.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("")]
public class DuelListApplicationScript : MonoBehaviour
{
	public ArrowSliderScript m_Slider;
	public UIScrollList m_ScrollList;
	public GameObject m_PrefabListItem;
	public SpriteText m_PageNo;
	public SpriteText m_RemainText;
	public SpriteText m_WinMaxText;
	public SpriteText m_RankText;
	public SpriteText m_TimeText;
	public SpriteText m_PrepareText;
	public SpriteText m_ReadyText;
	public SpriteText m_TitleRankText;
	public SpriteText m_TitleGradeText;
	public SystemText_Active2Script m_Title1;
	public SystemText_Active2Script m_Title2;
	public ShopNetAccessScript m_NetAccess;

	public class CNetArenaDuelList : Shop.INetAccessRequest {
		public int page { get; set; }

		protected SimArenaDuelListResponse m_Response = new SimArenaDuelListResponse();

		public SimArenaDuelListResponse ResponseData {
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse() { return m_Response; }
		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt ) { return SimArenaDuelList.callDelegate( true, dlgt, page ); }
		public override void Parse( Dictionary<string, object> dict ) { m_Response.Parse(dict); }
	}

	/// <summary>
	/// Replaced wholesale by the prefetch result in WaitPrefetch, so no other object should keep a
	/// reference to the old holder.
	/// </summary>
	protected CNetArenaDuelList m_NetDuelList = new CNetArenaDuelList(); // デュエルリスト問い合わせ結果ホルダ

	public class CNetArenaBattle : Shop.INetAccessRequest {
		public int to_user_id { get; set; }
		public int cp_flag { get; set; }

		protected SimArenaBattleResponse m_Response = new SimArenaBattleResponse();
		public SimArenaBattleResponse ResponseData {
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse() { return m_Response; }
		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt ) { return SimArenaBattle.callDelegate( true, dlgt, to_user_id, cp_flag ); }
		public override void Parse( Dictionary<string, object> dict ) { m_Response.Parse(dict); }
	}

	protected CNetArenaBattle m_NetBattle = new CNetArenaBattle(); // 決闘実行問い合わせ結果ホルダ

	/// <summary>
	/// Both page numbers are 1-based and clamped to at least 1 by InitItems.
	/// </summary>
	protected int m_CurrentPage;
	protected int m_TotalPage;

	/// <summary>
	/// Last countdown value seen by UpdateListChangeTM; -1 means nothing has been shown for the
	/// current list yet.
	/// </summary>
	protected long m_RemainingSeconds;

	/// <summary>
	/// Set while a page request is in flight so OnApplicationPause does not start a second one.
	/// </summary>
	protected bool m_Loading; // ページ読み込み中

	IEnumerator InitItems()
	{
		SIM_ArenaDuelList duelList = m_NetDuelList.ResponseData.data;

		// Server pages are clamped to at least 1, e.g. page 0 with page_max 0 is shown as "1/1",
		// which also keeps TapNext and TapLast in range.
		m_CurrentPage = System.Math.Max(duelList.page, 1);
		m_TotalPage = System.Math.Max(duelList.page_max, 1);

		m_PageNo.Text = string.Format("{0}/{1}", m_CurrentPage, m_TotalPage);

		{
			string message = MLTable.GetString(1954);
			m_RemainText.Text = message.Replace("[VALUE_01]", duelList.remain.ToString());
		}

		{
			string message = MLTable.GetString(1956);
			m_WinMaxText.Text = message.Replace("[VALUE_01]", duelList.win_max.ToString());
		}

		{
			string message = MLTable.GetString(1955);
			m_RankText.Text = message.Replace("[VALUE_01]", duelList.rank.ToString());
		}


		// is_custom 0 keeps the rank and grade headers and hides the two custom titles; any other
		// value shows the server's title1 and title2 instead.
		if(duelList.is_custom == 0)
		{
			m_Title1.gameObject.SetActive(false);
			m_Title2.gameObject.SetActive(false);
		}else{
			m_TitleRankText.gameObject.SetActive(false);
			m_TitleGradeText.gameObject.SetActive(false);
			m_Title1.Text = duelList.title1;
			m_Title2.Text = duelList.title2;
		}

		if (duelList.duel_monsters != null)
		{
			// Each row receives the whole list and its index, and TapDuel as the tap callback, so
			// a row can read its own opponent entry.
			for (int i = 0; i < duelList.duel_monsters.Length; i++)
			{
				GameObject instance = Instantiate(m_PrefabListItem) as GameObject;
				instance.SetActive(true);
				DuelListItemScript itemScript = instance.GetComponentInChildren<DuelListItemScript>();
				itemScript.Init(duelList, i, TapDuel);
				m_ScrollList.AddItem(instance);
			}
			m_Slider.AdjustSlider();
		}

		ServerWebAccessMain.ServerTime = duelList.server_tm;	// サーバー時間を記録しフェードイン後の時刻チェックに備える

		// Resetting to -1 makes the next check differ from any real countdown, so the labels
		// refresh right away and, if the reload time is still ahead, the new rows' buttons start
		// disabled.
		m_RemainingSeconds = -1;
		UpdateListChangeTM();
		yield break;
	}

	/// <summary>
	/// Waits for the shared prefetch to finish, then adopts its duel list holder and resets the
	/// prefetch so the next load goes to the server.
	/// </summary>
	IEnumerator WaitPrefetch()
	{
		while(CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY){
			yield return null;
		}

		m_NetDuelList = CDuelListPrefetch.s_Result;
		CommonPrefetch.Reset();
	}

	IEnumerator AccessPage(int page)
	{
		if (m_NetAccess == null)
		{
			yield break;
		}
		
		m_Loading = true;
		// The old rows are cleared before loading, so after a failed request the list stays empty.
		m_ScrollList.ClearList(true);

		AppGlobal.UnloadUnusedAssets();		// リソースを開放する

		// A prefetch that is not idle already holds or is fetching the list, so its result is used
		// and the requested page number is not sent.
		if(CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE){

			yield return StartCoroutine(WaitPrefetch());
		}else{

			m_NetDuelList.page = page;
			yield return StartCoroutine( m_NetAccess.Access(m_NetDuelList) );
		}
		m_Loading = false;

		if (m_NetDuelList.IsError())
		{
			yield break;
		}
		
		yield return StartCoroutine( InitItems() );
	}

	IEnumerator CoStart()
	{
		// The call's return value is discarded; only its side effect is used here.
		AppGlobal.GetArenaTransition();

		// A new back-handler level is pushed with TapReturn on it; TapReturn unregisters and pops
		// it again, so the two stay paired.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapReturn);

		BGMManager.Play(BGMManager.RequestID.BGM_010);

		FadeManager.SetBlack();
		// Page 0 is requested on start; InitItems turns whatever page comes back into a page of at
		// least 1.
		yield return StartCoroutine( AccessPage(0) );
		
		if (m_NetDuelList.IsError())
		{
			TapReturn();
			yield break;
		}
		// Input stays locked through the 0.2 second fade-in and, for unregistered players, another
		// 0.5 seconds, before the no-entry window can appear.
		if(UIManager.instance)
		{
			UIManager.instance.LockInput();
		}
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);

		if (m_NetDuelList.ResponseData.data.is_regist == 0)
		{
			yield return new WaitForSeconds(0.5f);
		}

		if(UIManager.instance)
		{
			UIManager.instance.UnlockInput();
		}
		
		if (m_NetDuelList.ResponseData.data.is_regist == 0)
		{
			// デュエルエントリしていない場合はウィンドウを出して促す
			GameObject window = Instantiate( ResourceManager.Load("SIM/Arena/DuelList/Prefabs/DuelListNoEntryWindow") ) as GameObject;
			window.transform.Translate(0f, 0f, -1f);
			SceneManager.AppendSceneRoot(window);

			PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
			while (poling.Status == PoleGenericWindowScript.STATUS.WAITING)
			{
				yield return null;
			}
			PoleGenericWindowScript.STATUS result = poling.Status;
			poling = null;
			
			Destroy(window);

			// Only an OK answer moves on to unit editing; any other answer leaves the player on
			// the list.
			if (result == PoleGenericWindowScript.STATUS.OK)
			{
				TapEntry();
			}
		}
	}
	
	void Start()
	{
		StartCoroutine( CoStart() );
	}

	void SetDuelButtonEnable( bool state )
	{
		for(int ii = 0; ii < m_ScrollList.Count; ii++)
		{
			IUIObject container = m_ScrollList.GetItem(ii);

			// Takes the first DuelListItemScript under each row, inactive objects included; a row
			// without one would throw here.
			DuelListItemScript script = container.gameObject.GetComponentsInChildren<DuelListItemScript>(true)[0];
			script.SetDuelButtonEnable(state);
		}
	}

	void UpdateListChangeTM()
	{
		// Nothing is done until a list has been parsed into the response.
		if(	(null == m_NetDuelList.ResponseData) ||
			(null == m_NetDuelList.ResponseData.data) )
		{
			return;
		}

		// リストの変更時間
		long reload = m_NetDuelList.ResponseData.data.reload_tm;
		long seconds = ServerWebAccessMain.GetSecondsRemaining(reload);

		// The labels and buttons are touched only when the countdown value changes, so the
		// per-frame call is cheap in most frames.
		if (m_RemainingSeconds == seconds)
		{
			return;	// 変更無
		}
		if (seconds > 0)
		{
			m_PrepareText.gameObject.SetActive(true);
			m_ReadyText.gameObject.SetActive(false);
			
			m_TimeText.gameObject.SetActive(true);
			m_TimeText.Text = ServerWebAccessMain.GetStringFromSecond(seconds);
		}
		else
		{
			m_PrepareText.gameObject.SetActive(false);
			m_ReadyText.gameObject.SetActive(true);
			
			m_TimeText.gameObject.SetActive(false);
		}

		// 変更された
		if(	(0 >= m_RemainingSeconds) &&	// 今の今までOK
			(0 < seconds) )					// 変更された
		{
			// デュエルボタンを禁止状態にする
			SetDuelButtonEnable(false);
		}
		// Worked case: the previous value -1 and a reload 30 seconds ahead shows the countdown and
		// disables the buttons; when seconds later reaches 0 while the previous value was 1, the
		// ready text appears and the buttons are enabled again.
		if(	(0 >= seconds) &&				// 突然OKになった
			(0 < m_RemainingSeconds) )	// 今の今まで変更された
		{
			// デュエルボタンを通常状態に戻す
			SetDuelButtonEnable(true);
		}
		m_RemainingSeconds = seconds;
	}

	/// <summary>
	/// Runs the reload countdown check every frame so the labels and button states follow the
	/// server time.
	/// </summary>
	void Update()
	{
		UpdateListChangeTM();
	}

	void TapMenu()
	{
		UICommon common = GetComponent<UICommon>();
		if (common)
		{
			common.SendMessage("PushOtherButton");
		}
	}

	void TapEntry()
	{
		NextScene("UnitEdit");
	}

	void TapRanking()
	{
		NextScene("Ranking");
	}

	void TapReport()
	{
		NextScene("Report");
	}

	void TapUnit()
	{
		// Opens the arena unit window on top of this screen in duel mode, without leaving the
		// scene.
		GameObject window = Instantiate( ResourceManager.Load("SIM/Arena/Prefabs/ArenaUnitWindow") ) as GameObject;
		SceneManager.AppendSceneRoot( window );
		
		ArenaUnitWindowScript script = window.GetComponent<ArenaUnitWindowScript>();
		script.Mode = AppGlobal.ArenaTransition.Duel;
	}

	void TapReturn()
	{
		AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Duel);

		QuitManager.UnregisterBackDelegate(TapReturn);
		QuitManager.PopBackDelegate();

		NextScene("ArenaTop");
	}
	
	/// <summary>
	/// Input is locked and the screen fades to black over 0.2 seconds before the next scene loads.
	/// </summary>
	protected IEnumerator WaitFadeOut(string next_scene)
	{
        CNetworkPrefetch.instance.Prefetch(next_scene);	// 次シーンリソースロード LoadLevel前に呼ばないと間に合わないので実行

		if(UIManager.instance)
		{
			UIManager.instance.LockInput();
		}
		FadeManager.BlackOut(0.2f);

		yield return new WaitForSeconds(0.2f);

		SceneTransitionScript.LoadLevel(next_scene);
	}

	protected void NextScene(string next_scene)
	{
		// Every scene change marks the arena transition as Duel before the fade starts.
		AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Duel);
		StartCoroutine( WaitFadeOut(next_scene) );
	}

	void SetPage(int page)
	{
		// Asking for the current page does nothing, so on the last page TapNext sends no request:
		// with page 3 of 3, Math.Min(4, 3) gives 3.
		if (page != m_CurrentPage)
		{
			StartCoroutine( AccessPage(page) );
		}
	}

	void TapNext()
	{
		int current = System.Math.Min(m_CurrentPage + 1, m_TotalPage);
		SetPage(current);
	}

	void TapBefore()
	{
		int current = System.Math.Max(m_CurrentPage - 1, 1);
		SetPage(current);
	}

	void TapFirst()
	{
		SetPage(1);
	}

	void TapLast()
	{
		SetPage(m_TotalPage);
	}

	/// <summary>
	/// True while a duel flow is running; TapDuel ignores taps then and OnApplicationPause skips
	/// its reload.
	/// </summary>
	bool m_StartFlow;

	IEnumerator DuelFlow(DuelListItemScript script)
	{
		m_StartFlow = true;

		// Remaining normal plays come first, then CP plays, and with neither a message window is
		// shown instead of a battle.
		if(m_NetDuelList.ResponseData.data.remain > 0)
		{
			yield return StartCoroutine(FlowPlay(script));
		} else if(m_NetDuelList.ResponseData.data.cp_remain > 0)
		{
			yield return StartCoroutine(FlowCPPlay(script));
		} else
		{
			yield return StartCoroutine(FlowDisablePlay(script));
		}
		
		m_StartFlow = false;
	}

	void TapDuel(DuelListItemScript script)
	{
		if(m_StartFlow)
		{
			return;
		}

		StartCoroutine(DuelFlow(script));
	}

	/// <summary>
	/// Writes the body text into the first GenericWindow found under the given window object.
	/// </summary>
	private void SetGenericWindowText(GameObject windowObj, string message)
	{
		GenericWindow windowSegment = windowObj.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		windowSegment.m_Text = message;
	}

	IEnumerator FlowDisablePlay(DuelListItemScript script)
	{
		GameObject window = Instantiate( ResourceManager.Load("SIM/Arena/DuelList/Prefabs/DuelListMessageWindow") ) as GameObject;
		window.transform.Translate(0f, 0f, -1f);
		SceneManager.AppendSceneRoot(window);

		string message = MLTable.GetString(377);
		message = message.Replace("[TIME_01]", m_NetDuelList.ResponseData.data.recover_tm);
		SetGenericWindowText(window, message);

		PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
		// The player's answer is not used here; the window only reports the recovery time and
		// closes.
		while (poling.Status == PoleGenericWindowScript.STATUS.WAITING)
		{
			yield return null;
		}
		
		Destroy(window);
	}

	IEnumerator FlowCPPlay(DuelListItemScript script)
	{
		GameObject window = Instantiate( ResourceManager.Load("SIM/Arena/DuelList/Prefabs/DuelListCPConfirmWindow") ) as GameObject;
		window.transform.Translate(0f, 0f, -1f);
		SceneManager.AppendSceneRoot(window);

		string message = MLTable.GetString(376);
		message = message.Replace("[VALUE_01]", m_NetDuelList.ResponseData.data.cp_cost.ToString());
		message = message.Replace("[VALUE_02]", m_NetDuelList.ResponseData.data.cp_remain.ToString());
		message = message.Replace("[TIME_01]", m_NetDuelList.ResponseData.data.recover_tm);
		SetGenericWindowText(window, message);

		// The first SpriteText found under the window receives the player's current CP value.
		SpriteText CPNumber = window.GetComponentInChildren<SpriteText>();
		CPNumber.Text = m_NetDuelList.ResponseData.data.cp.ToString();

		PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
		while (poling.Status == PoleGenericWindowScript.STATUS.WAITING)
		{
			yield return null;
		}
		PoleGenericWindowScript.STATUS result = poling.Status;
		poling = null;
		
		Destroy(window);
		
		// Any answer other than OK ends the flow, and DuelFlow then clears m_StartFlow.
		if (result != PoleGenericWindowScript.STATUS.OK)
		{
			yield break;
		}

		yield return StartCoroutine(FlowDuelExec(script,true));
	}
	
	IEnumerator FlowPlay(DuelListItemScript script)
	{
		GameObject window = Instantiate( ResourceManager.Load("SIM/Arena/DuelList/Prefabs/DuelListConfirmWindow") ) as GameObject;
		window.transform.Translate(0f, 0f, -1f);
		SceneManager.AppendSceneRoot(window);

		string message = MLTable.GetString(375);
		// The normal confirmation fills three value placeholders and the recovery time into one
		// text.
		message = message.Replace("[VALUE_01]", m_NetDuelList.ResponseData.data.remain.ToString());
		message = message.Replace("[VALUE_02]", m_NetDuelList.ResponseData.data.cp_cost.ToString());
		message = message.Replace("[VALUE_03]", m_NetDuelList.ResponseData.data.cp_remain.ToString());
		message = message.Replace("[TIME_01]", m_NetDuelList.ResponseData.data.recover_tm);
		SetGenericWindowText(window, message);

		PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
		while (poling.Status == PoleGenericWindowScript.STATUS.WAITING)
		{
			yield return null;
		}
		PoleGenericWindowScript.STATUS result = poling.Status;
		poling = null;
		
		Destroy(window);
		
		if (result != PoleGenericWindowScript.STATUS.OK)
		{
			yield break;
		}

		yield return StartCoroutine(FlowDuelExec(script,false));
	}

	IEnumerator FlowDuelExec(DuelListItemScript script,bool cp_flag)
	{
		// The target is the user id of the opponent stored on the tapped row.
		m_NetBattle.to_user_id = script.DuelMonster.user_id;
		m_NetBattle.cp_flag = cp_flag == true ? 1 : 0;
		yield return StartCoroutine( m_NetAccess.Access(m_NetBattle) );
		// On a failed battle request the flow just ends and the player stays on the list.
		if (m_NetBattle.IsError())
		{
			yield break;
		}

		ReportContextScript.m_Detail = null;

		ReportContextScript.Current = m_NetBattle.ResponseData.data.report;
		// The report context is set before the scene change so the animation log opens on this
		// battle's report, page 1.
		ReportContextScript.Type = 5;	// アリーナ決闘戦
		ReportContextScript.Page = 1;
		NextScene("AnimationLog");
	}

	void OnApplicationPause( bool pause )
	{
		// While a duel flow or a page load is running, resuming does not reload, so neither is
		// interrupted.
		if (m_StartFlow || m_Loading)
		{
			return;
		}
		// Only on resume, not on pause, the current page is reloaded so remain counts and reload
		// times match the server again.
		if (!pause)
		{
			StartCoroutine(AccessPage(m_CurrentPage));
		}
	}
}
