/*
 * Runs the trial list screen. Start launches CoStart, which loads the first page through
 * AccessPage, either by taking a result prefetched before the scene opened or by sending a
 * CNetArenaTrialList request. InitItems then builds one list item per exam monster, and for a
 * player with is_regist 0 the tutorial starts. Update compares the seconds left to the list's
 * reload time and switches every item's battle button as that count crosses zero. Tapping an item
 * checks the remaining tries and the rank. FlowExecMng then runs FlowExec, which loads units and
 * towns, waits on the unit select window through m_UnitSelect, and moves to unit editing or runs
 * the trial execution flow.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

[AddComponentMenu("")]
public class TrialListApplicationScript : MonoBehaviour
{
	protected CNetArenaTrialList m_NetList = new CNetArenaTrialList();
	protected CNetMonsterView m_NetMonsterView = new CNetMonsterView();

	/// <summary>
	/// Steps of the tutorial: TutorialFlow sets each waiting state, InfoOpen clears
	/// Wait_OpenInfoWindow, and a battle finished with DONE in FlowExec clears Wait_Exec.
	/// </summary>
	private enum Tutorial
	{
		Idle,
		Wait_OpenInfoWindow,
		Wait_Exec
	}

	public ArrowSliderScript m_Slider;
	public UIScrollList m_ScrollList;
	public GameObject m_PrefabListItem;
	public SpriteText m_PageNo;
	public SpriteText m_RemainText;
	public SpriteText m_RankText;
	public SpriteText m_TimeText;
	public SpriteText m_PrepareText;
	public SpriteText m_ReadyText;
	public ShopNetAccessScript m_NetAccess;
	protected int m_CurrentPage;
	protected int m_TotalPage;
	/// <summary>
	/// Seconds to the list's reload time as last seen by UpdateListChangeTM; set to -1 after each
	/// page load so the next check always redraws.
	/// </summary>
	protected long m_RemainingSeconds;
	/// <summary>
	/// Guards the back-key registration so QuitManager gets one push and one pop per unit select
	/// window.
	/// </summary>
	bool m_RegisterdUnitSelectBackKey = false;
	/// <summary>
	/// Set by the unit select window's button callbacks; FlowExec polls it while it is None.
	/// </summary>
	UnitSelect m_UnitSelect = UnitSelect.None;
	/// <summary>
	/// True while FlowExecMng runs; it drops further taps and keeps OnApplicationPause from
	/// reloading.
	/// </summary>
	bool m_StartFlow = false;
	bool m_Loading = false;	// ページ読み込み中
	Tutorial m_TutorialState = Tutorial.Idle;
	enum UnitSelect
	{
		None,
		Cancel,
		OK,
		Unit,
	}

	IEnumerator InitItems()
	{
		SIM_ArenaExamList ExamList = m_NetList.ResponseData.data;

		// Page numbers are clamped to at least 1, so a first request for page 0, or a reply with
		// page_max 0, still shows as 1/1.
		m_CurrentPage = Math.Max(ExamList.page, 1);
		m_TotalPage = Math.Max(ExamList.page_max, 1);
		m_PageNo.Text = string.Format("{0}/{1}", m_CurrentPage, m_TotalPage);

		// 残り戦闘回数
		{
			string text = MLTable.GetString(1954);
			m_RemainText.Text = text.Replace("[VALUE_01]", ExamList.remain.ToString());
		}
	
		// ランク
		m_RankText.Text = SIM_ArenaExamList.RankWithHeader(ExamList.rank);

		if (ExamList.exam_monsters != null)
		{
			for (int i=0; i < ExamList.exam_monsters.Length; i++)
			{
				GameObject go = Instantiate(m_PrefabListItem) as GameObject;
				go.SetActive(true);
				// Each item gets the whole list and its index, plus the tap, time-over and
				// info-open callbacks of this screen.
				go.GetComponentInChildren<TrialListItemScript>().Init(ExamList, i, TapTrial, TimeOver, InfoOpen);
				m_ScrollList.AddItem(go);
			}

			m_Slider.AdjustSlider();
		}

		// The reply's server time is stored first. The countdown is then drawn with the stored
		// count reset to -1, after the items exist, so their buttons can be switched.
		ServerWebAccessMain.ServerTime = ExamList.server_tm;
		m_RemainingSeconds = -1;
		UpdateListChangeTM();

		yield break;
	}
	IEnumerator WaitPrefetch()
	{
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return null;
		}

		m_NetList = CTrialListPrefetch.s_Result;
		CommonPrefetch.Reset();
	}

	IEnumerator AccessPage(int page)
	{
		if (m_NetAccess == null)
		{
			yield break;
		}

		// m_Loading stays true through the request and the old items are removed first, so the
		// list is empty while a page loads.
		m_Loading = true;
		m_ScrollList.ClearList(true);

		AppGlobal.UnloadUnusedAssets();

		// When a prefetch is running or has finished, its result replaces m_NetList and the page
		// argument is not used; the prefetch asks for page 0.
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE)
		{
			yield return StartCoroutine(WaitPrefetch());
		}
		else
		{
			m_NetList.page = page;
			yield return StartCoroutine(m_NetAccess.Access(m_NetList));
		}
		m_Loading = false;

		// On error the list stays empty; CoStart checks the same flag and leaves the screen.
		if (m_NetList.IsError())
		{
			yield break;
		}

		yield return StartCoroutine(InitItems());
		
		yield break;
	}

	IEnumerator CoStart()
	{
		AppGlobal.GetArenaTransition();

		// A new back-key level is pushed for this screen and popped again in TapReturn.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapReturn);

		BGMManager.Play(BGMManager.RequestID.BGM_010);
		FadeManager.SetBlack();

		yield return StartCoroutine(AccessPage(0));
		if (m_NetList.IsError())
		{
			TapReturn();
			yield break;
		}

		if (UIManager.instance)
		{
			UIManager.instance.LockInput();
		}
		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);

		// is_regist 0 adds a half-second pause before input is unlocked, and then TutorialFlow
		// starts.
		if (m_NetList.ResponseData.data.is_regist == 0)
		{
			yield return new WaitForSeconds(0.5f);
		}

		if (UIManager.instance)
		{
			UIManager.instance.UnlockInput();
		}

		if (m_NetList.ResponseData.data.is_regist == 0)
		{
			StartCoroutine(TutorialFlow());
		}
		
		yield break;
	}

	void Start()
	{
		StartCoroutine(CoStart());
	}

	void SetBattleButtonEnable(bool state)
	{
		for (int i = 0; i < m_ScrollList.Count; ++ i)
		{
			// Takes the first TrialListItemScript under each list item, including inactive ones.
			m_ScrollList.GetItem(i).gameObject.GetComponentsInChildren<TrialListItemScript>(true)[0].SetButtonEnable(state);
		}
	}

	void UpdateListChangeTM()
	{
		if (m_NetList.ResponseData == null || m_NetList.ResponseData.data == null)
		{
			return;
		}

		// 挑戦リスト変更まで
		long rama = ServerWebAccessMain.GetSecondsRemaining(m_NetList.ResponseData.data.reload_tm);
		// Nothing is redrawn while the second count stays the same, so texts and buttons change at
		// most once per second.
		if (m_RemainingSeconds == rama)
		{
			return;
		}

		// A positive count shows the preparing text and the countdown; at zero or below the ready
		// text is shown instead.
		if (0 < rama)
		{
			m_PrepareText.gameObject.SetActive(true);
			m_ReadyText.gameObject.SetActive(false);
			m_TimeText.gameObject.SetActive(true);
			m_TimeText.Text = ServerWebAccessMain.GetStringFromSecond(rama);
		}
		else
		{
			m_PrepareText.gameObject.SetActive(false);
			m_ReadyText.gameObject.SetActive(true);
			m_TimeText.gameObject.SetActive(false);
		}

		// Battle buttons are off while the reload countdown runs and on once it ends. After a page
		// load (stored -1), a positive count turns them off; a count that falls from positive to
		// zero or below turns them on.
		if (m_RemainingSeconds <= 0 && rama > 0)
		{
			// 挑戦ボタンを押せなくする
			SetBattleButtonEnable(false);
		}

		if (rama <= 0 && m_RemainingSeconds > 0)
		{
			// 挑戦ボタンを押せるようにする
			SetBattleButtonEnable(true);
		}

		m_RemainingSeconds = rama;
	}

	void Update()
	{
		UpdateListChangeTM();
	}

	void TapMenu()
	{
		// メニューオープン
		UICommon common = GetComponent<UICommon>();
		if (common)
		{
			common.SendMessage("PushOtherButton");
		}
	}

	void TapReport()
	{
		NextScene("Report");	
	}

	void TapReturn()
	{
		// Unregisters before popping, the reverse of the order used in CoStart.
		QuitManager.UnregisterBackDelegate(TapReturn);
		QuitManager.PopBackDelegate();

		NextScene("ArenaTop");
	}
	protected IEnumerator WaitFadeOut(string next_scene)
	{
		// The next scene's prefetch is started before the 0.2 second fade, and input is locked for
		// the fade.
		CNetworkPrefetch.instance.Prefetch(next_scene);

		if (UIManager.instance)
		{
			UIManager.instance.LockInput();
		}
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneTransitionScript.LoadLevel(next_scene);
	}

	protected void NextScene(string next_scene)
	{
		// 戦場リストからのトランジションであることを通知しておく
		AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.Trial);
		StartCoroutine(WaitFadeOut(next_scene));
	}

	void SetPage(int page)
	{
		// Requests only when the page differs. TapNext and TapBefore clamp to 1..m_TotalPage, so
		// on page 3 of 3 TapNext computes 3 and nothing is sent.
		if (page != m_CurrentPage)
		{
			StartCoroutine(AccessPage(page));
		}
	}

	void TapNext()
	{
		int set_page = Math.Min(m_CurrentPage + 1, m_TotalPage);
		this.SetPage(set_page);
	}

	void TapBefore()
	{
		int set_page = Math.Max(m_CurrentPage - 1, 1);
		this.SetPage(set_page);
	}

	void TapFirst()
	{
		this.SetPage(1);
	}

	void TapLast()
	{
		this.SetPage(m_TotalPage);
	}

	void TimeOver()
	{
		// An item whose time ran out makes the current page reload.
		StartCoroutine(AccessPage(m_CurrentPage));
	}

	void TapTrial(TrialListItemScript script)
	{
		// If both counts are zero or below, a message with the recovery time is shown. If the rank
		// is below the monster's level, another message is shown. Only otherwise does the battle
		// flow start.
		if (m_NetList.ResponseData.data.remain <= 0 && m_NetList.ResponseData.data.cp_remain <= 0)
		{
			string message = MLTable.GetString(377);
			message = message.Replace("[TIME_01]", m_NetList.ResponseData.data.recover_tm);
			StartCoroutine(FlowMessageWindow(message));
		}
		else if (m_NetList.ResponseData.data.rank < script.ExamMonster.level)
		{
			string message = MLTable.GetString(582);
			StartCoroutine(FlowMessageWindow(message));
		}
		else
		{
			StartCoroutine(FlowExecMng(script));
		}
	}

	void SetGenericWindowText(GameObject windowObj, string message)
	{
		GenericWindow window = (GenericWindow)windowObj.GetComponentInChildren(typeof(GenericWindow));
		window.m_Text = message;
	}

	IEnumerator FlowMessageWindow(string message)
	{
		GameObject window = Instantiate(ResourceManager.Load("SIM/Arena/TrialList/Prefabs/TrialListMessageWindow")) as GameObject;
		window.transform.Translate(0, 0, -1);
		SceneManager.AppendSceneRoot(window);
		SetGenericWindowText(window, message);
		// ウィンドウのスクリプトを取得する
		PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
		// OKボタンが押されるまでは無限ループ
		while (poling.Status == PoleGenericWindowScript.STATUS.NONE)
		{
			yield return null;
		}

		Destroy(window);
		yield break;
	}

	void RegisterUnitSelectBackKeyDlgt()
	{
		if (m_RegisterdUnitSelectBackKey)
		{
			return;
		}
		m_RegisterdUnitSelectBackKey = true;
		QuitManager.PushBackDelegate();
		// While the select window is open, the back key acts as Cancel through unt_Close_cb.
		QuitManager.RegisterBackDelegate(unt_Close_cb);
	}
	protected void UnregisterUnitSelectBackKeyDlgt()
	{
		if (!m_RegisterdUnitSelectBackKey)
		{
			return;
		}
		m_RegisterdUnitSelectBackKey = false;
		QuitManager.UnregisterBackDelegate(unt_Close_cb);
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

	IEnumerator FlowExecMng(TrialListItemScript script)
	{
		// A second tap while a flow runs is ignored. All battle buttons are off for the flow's
		// length and are turned on again afterwards.
		if (m_StartFlow)
		{
			yield break;
		}
		m_StartFlow = true;

		SetBattleButtonEnable(false);
		yield return StartCoroutine(FlowExec(script));
		SetBattleButtonEnable(true);

		m_StartFlow = false;
		yield break;
	}

	IEnumerator FlowExec(TrialListItemScript script)
	{
		int deckIndex = 0;
		int fieldId = 0;

		// An error here ends the flow before the back key is registered or any window is created.
		yield return StartCoroutine(m_NetAccess.Access(m_NetMonsterView));

		if (m_NetMonsterView.IsError())
		{
			yield break;
		}

		m_UnitSelect = UnitSelect.None;
		RegisterUnitSelectBackKeyDlgt();

		GameObject go = Instantiate(ResourceManager.Load("SIM/Map/Prefabs/Window/UnitSelectWindow")) as GameObject;
		SceneManager.AppendSceneRoot(go);
		// The window is placed at z 10000 and one frame passes before its component is read; after
		// setup it is moved to z -5.
		go.transform.position = new Vector3(0, 0, 10000);

		yield return null;
		UnitSelectWindow SelectWindow = go.GetComponent<UnitSelectWindow>();

		SIM_OtherCityTask[] other_town_task = null;
		SIM_MonsterTown[] tonws = m_NetMonsterView.ResponseData.towns;
		// Each town becomes a SIM_OtherCityTask that takes over only the field id and name, with
		// all task counters and types set to zero.
		if (tonws != null && tonws.Length > 0)
		{
			other_town_task = new SIM_OtherCityTask[tonws.Length];
			for (int i = 0; i < tonws.Length;++ i)
			{
				other_town_task[i] = new SIM_OtherCityTask();
				SIM_OtherCityTask other_data = other_town_task[i];
				other_data.field_id = tonws[i].field_id;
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
		if (commanders != null && commanders.Length > 0 &&
			simunits != null && simunits.Length > 0)
		{
			// Each unit is joined to its commander by matching uniq_id to u_id, and a unit with no
			// match is dropped; three units with one unmatched give two entries.
			for (int i = 0; i < simunits.Length; ++ i)
			{
				SIM_MonsterViewMini.Unit unit = new SIM_MonsterViewMini.Unit();
				bool found = false;
				for (int c = 0; c < commanders.Length; ++ c)
				{
					if (commanders[c].uniqData.u_id ==simunits[i].commander.uniq_id)
					{
						unit.commander_id = commanders[c].c_id;
						found = true;
						break;
					}
				}

				if (!found)
				{
					continue;
				}
				unit.deck_idx = simunits[i].deck_idx;
				unit.field_id = simunits[i].field_id;
				unit.sortie_code = simunits[i].sortie_code;
				unitlist.Add(unit);
			}
		}
		if (unitlist.Count > 0)
		{
			units = new SIM_MonsterViewMini.Unit[unitlist.Count];
			for (int i = 0; i < unitlist.Count; ++ i)
			{
				units[i] = unitlist[i];
			}
		}

		// With no usable units or no towns there is nothing to choose, so a message is shown and
		// the flow ends. The select window object and its back-key level are released here.
		if (units == null || other_town_task == null)
		{
			GameObject window = Instantiate(ResourceManager.Load("SIM/Arena/TrialList/Prefabs/TrialListMessageWindow")) as GameObject;
			window.transform.Translate(0, 0, -1);
			SceneManager.AppendSceneRoot(window);
			string message = MLTable.GetString(203);
			GenericWindow genericWindow = (GenericWindow)window.GetComponentInChildren(typeof(GenericWindow));
			genericWindow.m_Text = message;
			// ウィンドウのスクリプトを取得する
			PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
			// OKボタンが押されるまでは無限ループ
			while (poling.Status == PoleGenericWindowScript.STATUS.NONE)
			{
				yield return null;
			}

			Destroy(window);
			Destroy(go);
			UnregisterUnitSelectBackKeyDlgt();

			yield break;
		}

		SelectWindow.m_okButton.Text = MLTable.GetString(1213);
		SelectWindow.SetStatus(units, other_town_task, -1, false);
		SelectWindow.Show();

		// Only the buttons named Cancel, Close, Confirm and OK get this script as the target of
		// their method call, so the methods they name are looked up here.
		foreach (UIButton button in go.GetComponentsInChildren<UIButton>())
		{
			switch (button.name)
			{
			case "ButtonCancel":
			case "ButtonClose":
			case "ButtonConfirm":
			case "ButtonOK":
				break;
			default:
				continue;
			}

			button.scriptWithMethodToInvoke = this;
		}
		go.transform.localPosition = new Vector3(0, 0, -5);

		while (m_UnitSelect == UnitSelect.None)
		{
			yield return null;
		}
		UnregisterUnitSelectBackKeyDlgt();

		// Confirm hands the selected deck and field to the unit edit scene through AppGlobal,
		// together with the list data and the chosen monster's uniq_id.
		if (m_UnitSelect == UnitSelect.Unit)
		{
			int tmp_deckIdx = 0;
			int tmp_fieldId = AppGlobal.fieldID;
			SelectWindow.GetSelectedUnitDeckIndex(ref tmp_deckIdx, ref tmp_fieldId);
			
			AppGlobal.fieldToUnitMarchInfo = new AppGlobal.FieldToUnitMarchInfo(0, 0, tmp_fieldId, tmp_deckIdx, string.Empty);
			AppGlobal.trialToUnitMarchInfo = new AppGlobal.TrialToUnitMarchInfo(m_NetList.ResponseData.data, script.ExamMonster.uniq_id);

			NextScene("UnitEdit");
			yield break;
		}

		string fieldName = string.Empty;
		// The selection is read before the window is destroyed; for Cancel it is read but not
		// used.
		SelectWindow.GetSelectedUnit(ref deckIndex, ref fieldId, ref fieldName);
		Destroy(go);

		if (m_UnitSelect == UnitSelect.Cancel)
		{
			yield break;
		}

		GameObject goFlow = Instantiate(ResourceManager.Load("SIM/Arena/ExecFlow/Prefabs/TrialExecFlow")) as GameObject;
		TrialExecFlowScript scriptFlow = goFlow.GetComponent<TrialExecFlowScript>();
		// With m_SuisideWhenCompleted false, the flow object is kept until this coroutine destroys
		// it after reading the result.
		scriptFlow.m_SuisideWhenCompleted = false;
		scriptFlow.Begin(m_NetList.ResponseData.data, script.ExamMonster.uniq_id, fieldId, deckIndex, null);

		while(scriptFlow.GetResult() == TrialExecFlowScript.RESULT.NONE)
		{
			yield return null;
		}
		TrialExecFlowScript.RESULT result = scriptFlow.GetResult();

		scriptFlow = null;
		Destroy(goFlow);
		
		// Only a DONE result ends the tutorial's Wait_Exec step and moves to the AnimationLog
		// scene; any other result leaves the list screen as it is.
		if (result == TrialExecFlowScript.RESULT.DONE)
		{
			m_TutorialState = Tutorial.Idle;
			NextScene("AnimationLog");
		}
		yield break;
	}

	void InfoOpen()
	{
		if (m_TutorialState == Tutorial.Wait_OpenInfoWindow)
		{
			m_TutorialState = Tutorial.Idle;
		}
	}

	IEnumerator TutorialFlow()
	{
		GameObject window = Instantiate(ResourceManager.Load("SIM/Arena/TrialList/Prefabs/TrialInitialInfoWindow")) as GameObject;
		window.transform.Translate(0, 0, -1);
		SceneManager.AppendSceneRoot(window);
		// ウィンドウのスクリプトを取得する
		PoleGenericWindowScript poling = window.GetComponent<PoleGenericWindowScript>();
		// OKボタンが押されるまでは無限ループ
		while (poling.Status == PoleGenericWindowScript.STATUS.NONE)
		{
			yield return null;
		}

		PoleGenericWindowScript.STATUS result = poling.Status;
		poling = null;
		Destroy(window);

		// The tutorial arrows attach to the first list item; with an empty list the tutorial stops
		// after the info window.
		IUIObject listitem = m_ScrollList.GetItem(0);
		if (listitem == null || listitem.gameObject == null)
		{
			yield break;
		}

		// 敵情報
		{
			GameObject tutorialArrow = Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
			tutorialArrow.transform.parent = listitem.gameObject.transform;
			UIListItemContainer container = listitem.gameObject.GetComponent<UIListItemContainer>();
			container.AddChild(tutorialArrow.GetComponentInChildren<SpriteRoot>().gameObject);
			tutorialArrow.transform.localPosition = new Vector3(-272, -22, -0.2f);

			m_TutorialState = Tutorial.Wait_OpenInfoWindow;
			// Waits until InfoOpen, called from an item, puts the state back to Idle.
			while(m_TutorialState == Tutorial.Wait_OpenInfoWindow)
			{
				yield return null;
			}

			tutorialArrow.transform.parent = null;
			container.RemoveChild(tutorialArrow.GetComponentInChildren<SpriteRoot>().gameObject);
			Destroy(tutorialArrow);
		}

		// 挑戦
		{
			GameObject tutorialArrow = Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
			tutorialArrow.transform.parent = listitem.gameObject.transform;
			UIListItemContainer container = listitem.gameObject.GetComponent<UIListItemContainer>();
			container.AddChild(tutorialArrow.GetComponentsInChildren<SpriteRoot>(true)[0].gameObject);
			tutorialArrow.transform.localPosition = new Vector3(246, -17, -0.2f);

			m_TutorialState = Tutorial.Wait_Exec;
			// Waits until FlowExec finishes a battle with DONE and sets the state to Idle.
			while(m_TutorialState == Tutorial.Wait_Exec)
			{
				yield return null;
			}

			tutorialArrow.transform.parent = null;
			container.RemoveChild(tutorialArrow.GetComponentInChildren<SpriteRoot>().gameObject);
			Destroy(tutorialArrow);
		}
	}

	void OnApplicationPause(bool pause)
	{
		// No reload while a battle flow or a page load runs, so the list does not change under it.
		if (m_StartFlow || m_Loading)
		{
			return;
		}

		// ポーズ解除時の再取得
		if (!pause)
		{
			// On resume the current page is reloaded, which clears and rebuilds the list and
			// resets the countdown.
			StartCoroutine(AccessPage(m_CurrentPage));
		}
	}

	#region NetClass
	/// <summary>
	/// Request for one page of the trial list. CreateRequest reads page, and the parsed reply stays
	/// in ResponseData for InitItems and the flows.
	/// </summary>
	public class CNetArenaTrialList : Shop.INetAccessRequest
	{
		protected SimArenaExamListResponse m_Response = new SimArenaExamListResponse();

		// リクエスト引数
		public int page { get; set; }
		public SimArenaExamListResponse ResponseData { get { return m_Response; } }

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimArenaExamList.callDelegate(true, dlgt, page);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
	/// <summary>
	/// Request for the player's units, commanders and towns used by FlowExec; ResponseData is null
	/// until Parse fills it.
	/// </summary>
	public class CNetMonsterView : Shop.INetAccessRequest
	{
		protected SIM_MonsterView m_View = null;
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

		public override void Parse(System.Collections.Generic.Dictionary<string, object> dict)
		{
			ServerUtility.Parse_SIM_MonsterView((Dictionary<string, object>)dict, out m_View);
		}
	}
	#endregion
}
