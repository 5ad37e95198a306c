/*
 * Runs the raid list screen: it loads raid monster pages, shows the challenge timer, and leads a
 * chosen monster through unit selection into the battle flow. AccessPage takes the static prefetch
 * result when the prefetch is not idle, and otherwise requests the page itself. InitItems then
 * rebuilds the list. Update polls the reload time each frame. A battle tap runs FlowExecMng, which
 * wraps FlowExec's chain of server request, unit window and RaidExecFlow.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Shop;

/// <summary>
/// Call, Parse and Error all work on the single static s_Result, which WaitPrefetch hands over to
/// the screen.
/// </summary>
public static class CRaidListPrefetch
{
	public static RaidListApplicationScript.CNetArenaRaidList s_Result = null;

	// リセット
	public static void Reset()
	{
		s_Result = null;
	}

	// API呼出
	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		// ページは←→でない限り常に最初のページで固定
		int page = 0;
		return SimArenaRaidList.callDelegate(true, RecvWebResponseRoot, page);
	}

	// パス
	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		// Each parse replaces s_Result with a fresh request object, so no data from an earlier
		// fetch carries over.
		s_Result = new RaidListApplicationScript.CNetArenaRaidList();
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	// エラー
	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		// On error a fresh result is still stored, so WaitPrefetch has something to take. res_code
		// is -1 when the error is fatal and 1 otherwise, and the error text is a generic message.
		s_Result = new RaidListApplicationScript.CNetArenaRaidList();
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}

[AddComponentMenu("")]
public class RaidListApplicationScript : MonoBehaviour
{
	public ArrowSliderScript m_Slider;
	public UIScrollList m_ScrollList;
	public GameObject m_PrefabListItem;
	public SpriteText m_PageNo;
	public SpriteText m_RemainText;
	public SpriteText m_RaidPointText;
	public SpriteText m_DebrisPointText;
    public SpriteText m_TimeText;
    public SpriteText m_PrepareText;
    public SpriteText m_ReadyText;

	public ShopNetAccessScript m_NetAccess = null;

	protected CNetArenaRaidList m_NetRaidList = new CNetArenaRaidList();
	protected CNetMonsterView m_NetMonsterView = new CNetMonsterView();
	
	protected int m_CurrentPage = 0;
	protected int m_TotalPage = 0;

	private IEnumerator InitItems()
	{
		SIM_ArenaRaidList raidlist = m_NetRaidList.ResponseData.data;
        // Shown page numbers are at least 1, so a response with page 0 and page_max 0 shows as
        // 1/1.
        m_CurrentPage = Math.Max(raidlist.page, 1);
		m_TotalPage = Math.Max(raidlist.page_max, 1);
		m_PageNo.Text = string.Format("{0}/{1}", m_CurrentPage, m_TotalPage);
		{
			string message = MLTable.GetString((ushort)(1954));
			m_RemainText.Text = message.Replace("[VALUE_01]", raidlist.remain.ToString());
		}
		{
			string message = MLTable.GetString((ushort)(2070));
			m_RaidPointText.Text = message.Replace("[VALUE_01]", raidlist.raid_point.ToString());
		}
		m_DebrisPointText.gameObject.SetActive(false);

		if(raidlist.raid_monsters != null)
		{
	        for (int i = 0; i < raidlist.raid_monsters.Length; ++i)
	        {
	            GameObject itemObj = Instantiate(m_PrefabListItem) as GameObject;
	            itemObj.SetActive(true);
				RaidListItemScript item_com = itemObj.GetComponentInChildren<RaidListItemScript>();
				// Each row gets the whole list and its own index, plus TapBattle and TimeOver as
				// callbacks.
				item_com.Init(raidlist, i, TapBattle, TimeOver);
	            m_ScrollList.AddItem(itemObj);
			}

			m_Slider.AdjustSlider();
		}

		// Resetting m_RemainingSeconds to -1 makes UpdateListChangeTM redraw at once. If the
		// reload time is still ahead, the -1 counts as not positive, so the freshly built buttons
		// are disabled.
		ServerWebAccessMain.ServerTime = raidlist.server_tm;
		m_RemainingSeconds = -1L;
		UpdateListChangeTM();

		yield break;
	}

	private void SetBattleButtonEnable(bool state)
	{
		int count = this.m_ScrollList.Count;
		for(int i=0; i<count; ++i)
		{
			RaidListItemScript[] scripts = this.m_ScrollList.GetItem(i).gameObject.GetComponentsInChildren<RaidListItemScript>(true);
			scripts[0].SetButtonEnable(state);	// 挑戦
		}
	}

	private IEnumerator WaitPrefetch()
	{
		// Polls once per frame until the prefetch leaves BUSY. It then adopts the prefetch result,
		// even when that is an error result, and resets the prefetch.
		while(CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
    	{
			yield return null;
		}

		this.m_NetRaidList = CRaidListPrefetch.s_Result;

		CommonPrefetch.Reset();
	}

	private IEnumerator AccessPage(int page)
	{
		if(m_NetAccess == null)
			yield break;

		// The list is cleared before the request, so stale rows vanish during the wait. It is
		// cleared again after a successful request, so only this response's rows remain.
		m_ScrollList.ClearList(true);

		AppGlobal.UnloadUnusedAssets();

		if(CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE)
		{
			yield return StartCoroutine(WaitPrefetch());
		}
		else
		{
			// The page number is set on the shared request object, and CreateRequest reads it when
			// the access builds the request.
			m_NetRaidList.page = page;
			yield return StartCoroutine(m_NetAccess.Access(m_NetRaidList));
		}

		if( m_NetRaidList.IsError() )
		{
			yield break;
		}
		m_ScrollList.ClearList(true);
		yield return StartCoroutine(InitItems());
	}

	private IEnumerator CoStart()
	{
		AppGlobal.GetArenaTransition();
		// The previous back handler is pushed and TapReturn is registered. TapReturn undoes both
		// before it leaves the screen.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.TapReturn);
		
		BGMManager.Play( BGMManager.RequestID.BGM_010 );
		FadeManager.SetBlack();

		yield return StartCoroutine(AccessPage(0));

		if( m_NetRaidList.IsError() )
		{
			this.TapReturn();
			yield break;
		}

		if(UIManager.instance)
		{
			// Input stays locked through the 0.2 second fade-in, and for another 0.5 seconds when
			// is_regist is 0.
			UIManager.instance.LockInput();
		}

		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);

		if( m_NetRaidList.ResponseData.data.is_regist == 0 )
		{ 
			yield return new WaitForSeconds(0.5f);
		}

		if(UIManager.instance)
		{
			UIManager.instance.UnlockInput();
		}

		yield break;
	}

	void Start()
	{
		StartCoroutine(this.CoStart());
	}

	protected long m_RemainingSeconds;

	/// <summary>
	/// Compares the seconds left until reload_tm with the value from the last call and returns
	/// early if they match. As a result, the texts and buttons change at most once per changed
	/// second.
	/// </summary>
	private void UpdateListChangeTM()
	{
		if (m_NetRaidList.ResponseData == null || m_NetRaidList.ResponseData.data == null)
			return;

		long remainingSeconds = ServerWebAccessMain.GetSecondsRemaining( m_NetRaidList.ResponseData.data.reload_tm );
		if (m_RemainingSeconds == remainingSeconds)
		{
			return;
		}

		if (remainingSeconds > 0)
		{
			// 準備中を表示
			this.m_PrepareText.gameObject.SetActive( true );
			this.m_ReadyText.gameObject.SetActive( false );

			// 日時を更新
			this.m_TimeText.gameObject.SetActive( true );
			this.m_TimeText.Text = ServerWebAccessMain.GetStringFromSecond( remainingSeconds );

		}
		else
		{
			// 受付中を表示
			this.m_PrepareText.gameObject.SetActive( false );
			this.m_ReadyText.gameObject.SetActive( true );

			// 日時を非表示
			this.m_TimeText.gameObject.SetActive( false );
		}


		// Buttons are switched only when the value crosses zero. A positive value after a
		// non-positive one disables them, for example -1 then 5. A non-positive value after a
		// positive one enables them, for example 1 then 0. Staying on one side leaves the buttons
		// unchanged.
		if (	m_RemainingSeconds <= 0 &&
				remainingSeconds > 0)
		{
			// どれか一つでも受付開始時間外だったらすべて押せなくする
			SetBattleButtonEnable(false);
		}

		if (	remainingSeconds <= 0 &&
				m_RemainingSeconds > 0)
		{
			SetBattleButtonEnable(true);
		}

		// 現在の残り秒数を更新
		m_RemainingSeconds = remainingSeconds;
	}

	void Update()
	{
		UpdateListChangeTM();
	}

	private void TapMenu()
	{
		UICommon ui_comp = GetComponent<UICommon>();
		if(ui_comp)
		{
			ui_comp.SendMessage("PushOtherButton");
		}
	}

	private void TapPurchase()
	{
		this.NextScene("ArenaPointShop");
	}

	private void TapReport()
	{
		this.NextScene("Report");
	}

	private void TapRanking()
	{
		this.NextScene("Ranking");
	}

	/// <summary>
	/// Undoes the back handler setup from CoStart before leaving for ArenaTop.
	/// </summary>
	private void TapReturn()
	{
		AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Raid);
		
		QuitManager.UnregisterBackDelegate(this.TapReturn);
		QuitManager.PopBackDelegate();

		this.NextScene("ArenaTop");
	}

	protected IEnumerator WaitFadeOut(string next_scene)
	{
		// The next scene is prefetched before the 0.2 second fade-out, and input is locked so no
		// further taps start during it.
		CNetworkPrefetch.instance.Prefetch(next_scene);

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
		AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Raid);
		StartCoroutine(WaitFadeOut(next_scene));
	}

	private void SetPage(int page)
	{
		// A request for the current page is ignored. Together with the clamping, this makes
		// TapNext on the last page a no-op, for example page 3 of 3 gives min(4, 3) = 3. TapBefore
		// on page 1 is likewise a no-op.
		if (page == m_CurrentPage)
			return;
		StartCoroutine(AccessPage(page));
	}

	private void TapNext()
	{
		int nextPage = Math.Min(m_CurrentPage + 1, m_TotalPage);
		SetPage(nextPage);
	}

	private void TapBefore()
	{
		int margin = Math.Max(m_CurrentPage - 1, 1);
		SetPage(margin);
	}

	private void TapFirst()
	{
		SetPage(1);
	}

	private void TapLast()
	{
		SetPage(m_TotalPage);
	}

	private void TapBattle(RaidListItemScript script)
	{
		// A challenge is refused only when both remain and cp_remain are 0 or less. For example,
		// remain 0 with cp_remain 2 still starts the flow.
		if( m_NetRaidList.ResponseData.data.remain <= 0 &&
			m_NetRaidList.ResponseData.data.cp_remain <= 0 )
		{
			// 挑戦権がない
			StartCoroutine(FlowDisablePlay());
		}
		else
		{
			// 挑戦権はある
			StartCoroutine(FlowExecMng(script));
		}
	}

	private void TimeOver()
	{
		StartCoroutine( AccessPage( m_CurrentPage ) );
	}

    private void SetGenericWindowText( GameObject windowObj, string message )
    {
		GenericWindow genericWindow = windowObj.GetComponentInChildren( typeof(GenericWindow) ) as GenericWindow;
		genericWindow.m_Text = message;
    }

    private IEnumerator FlowDisablePlay()
    {
		GameObject window = Instantiate(ResourceManager.Load("SIM/Arena/RaidList/Prefabs/RaidListMessageWindow")) as GameObject;
		// The window is moved -1 on z, and its text has [TIME_01] replaced by recover_tm.
		window.transform.Translate(0,0,-1);
		SceneManager.AppendSceneRoot(window);

		string message = 	MLTable.GetString((ushort)(377));
        message = message.Replace("[TIME_01]", m_NetRaidList.ResponseData.data.recover_tm );
		SetGenericWindowText( window, message );

        PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
		// Waits frame by frame until the window's status leaves NONE, then destroys the window.
		while( poling.Status == PoleGenericWindowScript.STATUS.NONE ) 
        {
			yield return null;
		}

        Destroy(window);
	}

	/// <summary>
	/// These fields hold the back-key registration for the unit window and the choice made in it.
	/// The unt_ callbacks set m_UnitSelect, and FlowExec polls it.
	/// </summary>
	private bool m_RegisterdUnitSelectBackKey = false;
	private UnitSelect m_UnitSelect = UnitSelect.None;

	private enum UnitSelect
	{
		None,
		Cancel,
		OK,
		Unit,
	}

    /// <summary>
    /// The flag keeps push and pop paired: registering twice pushes only once, and unregistering
    /// without a registration pops nothing.
    /// </summary>
    private void RegisterUnitSelectBackKeyDlgt()
	{
		if( m_RegisterdUnitSelectBackKey )
		{
			// 既に登録済み
			return;
		}

		m_RegisterdUnitSelectBackKey = true;

		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.unt_Close_cb);
	}
	
	protected void UnregisterUnitSelectBackKeyDlgt()
	{
		if( !m_RegisterdUnitSelectBackKey )
		{
			// 登録されていない
			return;
		}

		m_RegisterdUnitSelectBackKey = false;

		QuitManager.UnregisterBackDelegate(this.unt_Close_cb);
		QuitManager.PopBackDelegate();
	}

	public void unt_Close_cb()
	{
		unt_Cancel_cb();
	}
	
	public void unt_OK_cb()
	{
		m_UnitSelect = UnitSelect.OK;
	}

	public void unt_Cancel_cb()
	{
		m_UnitSelect = UnitSelect.Cancel;
	}
	
	public void unt_ConfirmUnit_cb()
	{
		m_UnitSelect = UnitSelect.Unit;
	}

	private bool m_StartFlow = false;
	private IEnumerator FlowExecMng(RaidListItemScript script)
	{
		// m_StartFlow stops a second tap from starting another flow, and OnApplicationPause skips
		// its reload while the flag is set.
		if(m_StartFlow) {
			yield break;
		}
		m_StartFlow = true;

		// 無効化
		this.SetBattleButtonEnable(false);

		// Battle buttons stay disabled for the whole of FlowExec and are enabled again when it
		// ends by any path.
		yield return StartCoroutine(FlowExec(script));

		// 有効化
		this.SetBattleButtonEnable(true);

		m_StartFlow = false;

		yield break;
	}

	private IEnumerator FlowExec(RaidListItemScript script)
	{
		// Fetches the towns, commanders and units for the unit window. On error the flow ends
		// before anything is shown.
		yield return StartCoroutine(m_NetAccess.Access(m_NetMonsterView));
		if(m_NetMonsterView.IsError())
		{
			yield break;
		}

		m_UnitSelect = UnitSelect.None;
		int deckIndex = 0;
		int fieldId = 0;

		RegisterUnitSelectBackKeyDlgt();

		// 出撃ユニット選択画面
		GameObject go = Instantiate(ResourceManager.Load("SIM/Map/Prefabs/Window/UnitSelectWindow")) as GameObject;
		SceneManager.AppendSceneRoot(go);
		// The window is first placed at z 10000 and waits one frame before its component is used.
		// It moves to z -5 only after setup is done.
		go.transform.position = new Vector3(0.0f,0.0f,10000);
		yield return null;

		UnitSelectWindow SelectWindow = go.GetComponent<UnitSelectWindow>();

		SIM_OtherCityTask[] other_town_task = null;
		SIM_MonsterTown[] tonws = m_NetMonsterView.ResponseData.towns;
		if(tonws != null && tonws.Length > 0)
		{
			// Each town becomes an other-city entry with its field id and name, and every task
			// count and type set to 0.
			other_town_task = new SIM_OtherCityTask[tonws.Length];
			for(int i = 0; i < tonws.Length; i++)
			{
				other_town_task[i] = new SIM_OtherCityTask();
				SIM_OtherCityTask other_data = other_town_task[i];
				other_data.field_id = (int)tonws[i].field_id;
				other_data.name = tonws[i].field_name;
				other_data.build_task = 0;
				other_data.create_task = 0;
				other_data.sortie_task = 0;
				other_data.return_task = 0;
				other_data.type = 0;
				other_data.sub_type = 0;
			}
		}

		SIM_MonsterViewMini.Unit[] units = null;
		List<SIM_MonsterViewMini.Unit> unitlist = new List<SIM_MonsterViewMini.Unit>();
		SIM_Commander[] commanders = m_NetMonsterView.ResponseData.commanders;
		SIM_MonsterUnit[] simunits = m_NetMonsterView.ResponseData.units;
		if(commanders != null && commanders.Length > 0 && simunits != null && simunits.Length > 0)
		{
			for(int i = 0 ; i < simunits.Length; i++)
			{
				SIM_MonsterViewMini.Unit unit = new SIM_MonsterViewMini.Unit();
				bool found = false;
				// Units are matched to commanders by unique id, and a unit whose commander is not
				// in the list is dropped.
				for(int c = 0; c < commanders.Length; c++)
				{
					if(commanders[c].uniqData.u_id == simunits[i].commander.uniq_id)
					{
						unit.commander_id = commanders[c].c_id;
						found = true;
						break;
					}
				}

				if(!found)
					continue;

				unit.deck_idx = simunits[i].deck_idx;
				unit.field_id = (int)simunits[i].field_id;
				unit.sortie_code = simunits[i].sortie_code;
				unitlist.Add(unit);
			}
		}

		if(unitlist.Count > 0)
		{
			units = new SIM_MonsterViewMini.Unit[unitlist.Count];
			for(int i = 0; i < unitlist.Count; i++)
			{
				units[i] = unitlist[i];
			}
		}

		// With no matched units or no towns, a message window is shown instead. After that window
		// closes, the back key and the unit window are cleaned up.
		if(units == null || other_town_task == null)
		{
			// No units.
			GameObject targetWindow = Instantiate(ResourceManager.Load("SIM/Arena/RaidList/Prefabs/RaidListMessageWindow")) as GameObject;
			targetWindow.transform.Translate(0,0,-1);
			SceneManager.AppendSceneRoot(targetWindow);

			string message = MLTable.GetString((ushort)(203));
			GenericWindow genericWindow = targetWindow.GetComponentInChildren( typeof(GenericWindow) ) as GenericWindow;
			genericWindow.m_Text = message;
			
			PoleGenericWindowScript poling = targetWindow.GetComponent<PoleGenericWindowScript>();

			while( poling.Status == PoleGenericWindowScript.STATUS.NONE ) 
			{
				yield return null;
			}

			Destroy(targetWindow);

			UnregisterUnitSelectBackKeyDlgt();
			Destroy(go);
			yield break;
		}

		SelectWindow.SetStatus(units, other_town_task, -1, false );
		SelectWindow.Show();

		UIButton[] buttons = go.GetComponentsInChildren<UIButton>();
		foreach(UIButton button in buttons) {
			// Only the four named buttons are pointed at this script, so they invoke the unt_
			// methods here. All other buttons keep their target.
			switch(button.name) {
			case "ButtonCancel":
			case "ButtonClose":
			case "ButtonConfirm":
			case "ButtonOK":
				// 無効化されない, 入力有効
				break;
			default:
				continue;
			}
			button.scriptWithMethodToInvoke = this;
		}
		go.transform.localPosition = new Vector3(0,0, -5);

		while( m_UnitSelect == UnitSelect.None )
		{
			yield return null;
		}

		UnregisterUnitSelectBackKeyDlgt();

		if(m_UnitSelect == UnitSelect.Unit)
		{
			//選択、マーチで操作を選んだ場合はここで終了
			int m_DeckIndex_at_onDecision = 0;
			// The selection starts from deck 0 and the global field id, and the window then
			// overwrites it. The march info and the raid info are stored globally for the UnitEdit
			// scene.
			int m_FieldID_at_onDecision = AppGlobal.fieldID;
			SelectWindow.GetSelectedUnitDeckIndex( ref m_DeckIndex_at_onDecision, ref m_FieldID_at_onDecision);

			AppGlobal.fieldToUnitMarchInfo = new AppGlobal.FieldToUnitMarchInfo(
				0,
				0,
				m_FieldID_at_onDecision,
				m_DeckIndex_at_onDecision,
				string.Empty
				);
			AppGlobal.raidToUnitMarchInfo = new AppGlobal.RaidToUnitMarchInfo( m_NetRaidList.ResponseData.data, script.RaidMonster.uniq_id );
			this.NextScene( "UnitEdit" );
			yield break;
		}

		string fieldName = string.Empty;
		SelectWindow.GetSelectedUnit(ref deckIndex, ref fieldId, ref fieldName);
		Destroy( go );

		if(m_UnitSelect == UnitSelect.Cancel)
		{
			// 出撃ユニット選択キャンセル
			yield break;
		}

		GameObject flow = Instantiate( ResourceManager.Load("SIM/Arena/ExecFlow/Prefabs/RaidExecFlow") ) as GameObject;
		RaidExecFlowScript utility = flow.GetComponent<RaidExecFlowScript>();
        // The flow object is kept after completion, so its result can be read here before it is
        // destroyed.
        utility.m_SuisideWhenCompleted = false;
        utility.Begin(m_NetRaidList.ResponseData.data, script.RaidMonster.uniq_id, fieldId, deckIndex, null);

		// バトル処理
		while(utility.GetResult() == RaidExecFlowScript.RESULT.NONE) {
			yield return null;
		}
		RaidExecFlowScript.RESULT ret = utility.GetResult();
		utility = null;
		Destroy(flow);

		// Only DONE leads to AnimationLog, and any other result stays on this screen.
		if(ret == RaidExecFlowScript.RESULT.DONE) {
			NextScene("AnimationLog");
		}

		yield break;
	}

	void OnApplicationPause(bool pause)
	{
		if(m_StartFlow) {
			return;
		}

		// Resuming the app reloads the current page. On success this also updates the server time
		// and the reload timer.
		if(pause == false)
		{
			StartCoroutine(AccessPage(m_CurrentPage));
		}
	}

	public class CNetArenaRaidList : INetAccessRequest
	{
		protected SimArenaRaidListResponse m_Response = new SimArenaRaidListResponse();

		public int page { get; set; }

		public SimArenaRaidListResponse ResponseData { get { return m_Response; } }

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimArenaRaidList.callDelegate(true, dlgt, page);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}

	public class CNetMonsterView : INetAccessRequest
	{
		/// <summary>
		/// m_View is set by Parse and stays null until a response has been parsed. m_Response is a
		/// plain CIResponse returned as the status object.
		/// </summary>
		protected SIM_MonsterView m_View;
		protected CIResponse m_Response = new CIResponse();

		public SIM_MonsterView ResponseData { get { return m_View; } }

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimUnitEditStarter.CallDelegate(true, dlgt, null, 0, true, true);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			ServerUtility.Parse_SIM_MonsterView(dict, out m_View);
		}
	}
}
