/*
 * Runs the debris raid list screen: it loads a page of bosses from the server, or takes a finished
 * prefetch instead, builds one list item per boss, and keeps a reload countdown that decides
 * whether the fight buttons are enabled. Tapping fight either shows a message when no plays
 * remain, or fetches the player's units, opens a unit select window and then starts a raid or
 * leaves for unit editing. m_Loading and m_StartFlow are set while a load or a flow runs, and they
 * block the reload on resume.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ServerDataDefine;

[AddComponentMenu("")]
public class DebrisRaidListApplicationScript : MonoBehaviour
{
	public	ArrowSliderScript			m_Slider;
	public	UIScrollList				m_ScrollList;

	public	GameObject					m_PrefabListItem;

	public	SpriteText					m_PageNo;
	public	SpriteText					m_RemainText;
	public	SpriteText					m_DebrisPointText;
	public	SpriteText					m_TimeText;
	public	SpriteText					m_PrepareText;
	public	SpriteText					m_ReadyText;

	public	ShopNetAccessScript			m_NetAccess;


	/// <summary>
	/// Reused for every page request; the prefetch path replaces it with the prefetched object.
	/// </summary>
	protected CNetArenaDebrisRaidList	m_NetDebrisRaidList = new CNetArenaDebrisRaidList();
	protected CNetMonsterView      		m_NetMonsterView    = new CNetMonsterView();
	/// <summary>
	/// Which button closed the unit select window; None while FlowExec is still waiting for a
	/// choice.
	/// </summary>
	enum UnitSelect
	{
		None		= 0,
		Cancel		,
		OK			,
		Unit		,
	}


	protected	int							m_CurrentPage;
	protected	int							m_TotalPage;
	protected	long						m_RemainingSeconds;

	/// <summary>
	/// Keeps the back-key delegate push and pop paired, so repeated register or unregister calls do
	/// nothing.
	/// </summary>
	private		bool						m_RegisterdUnitSelectBackKey	= false;
	private		UnitSelect					m_UnitSelect					= UnitSelect.None;
	/// <summary>
	/// Set for the whole of FlowExecMng, so a second fight tap is ignored until the first flow
	/// ends.
	/// </summary>
	private		bool						m_StartFlow						= false;
	private		bool						m_Loading						= false;	// ページ読み込み中




	private IEnumerator InitItems()
	{
		SIM_ArenaDebrisRaidList	d_raidList	= m_NetDebrisRaidList.ResponseData.data;
		// Page values below 1 are raised to 1, so a reply with page 0 and page_max 0 shows "1/1".
		m_CurrentPage	= Math.Max(d_raidList.page,		1);
		m_TotalPage		= Math.Max(d_raidList.page_max,	1);
		m_PageNo.Text	= string.Format("{0}/{1}", m_CurrentPage, m_TotalPage);

		{
			string	message	= MLTable.GetString(1954);
			m_RemainText.Text	= message.Replace("[VALUE_01]", d_raidList.remain.ToString());
		}
		if (d_raidList.debris_on != 0)
		{
			string	message	= MLTable.GetString(2071);
			m_DebrisPointText.Text	= message.Replace("[VALUE_01]", d_raidList.debris_point.ToString());
		}
		else
		{
			m_DebrisPointText.gameObject.SetActive(false);
		}
		
		// Each boss entry gets its own item, which reads its data by index i from the same
		// response and calls back into TapBattle.
		if (d_raidList.debris_monsters != null)
		{
			for (int i = 0; i < d_raidList.debris_monsters.Length; ++i)
			{
				GameObject	objItem	= Instantiate(m_PrefabListItem) as GameObject;
				objItem.SetActive(true);
				objItem.GetComponentInChildren<DebrisRaidListItemScript>().Init(
					d_raidList,
					i,
					TapBattle,
					TimeOver
				);
				m_ScrollList.AddItem(objItem);
			}
			m_Slider.AdjustSlider();
		}

		ServerWebAccessMain.ServerTime	= d_raidList.server_tm;
		// -1 stands for no earlier value, so the refresh below redraws the countdown for the new
		// page unless the remaining time is also -1.
		m_RemainingSeconds				= -1;
		UpdateListChangeTM();

		yield break;
	}

	private IEnumerator WaitPrefetch()
	{
		// prefetchit持ち.
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			// Polls once per frame until the prefetch leaves the busy state.
			yield return null;
		}

		// The prefetched object replaces the screen's own request object, so later page requests
		// reuse it.
		m_NetDebrisRaidList = CDebrisRaidListPrefetch.s_Result;
					
		CommonPrefetch.Reset();
	}
	
	private IEnumerator AccessPage(int page)
	{
		if (m_NetAccess == null)
		{
			yield break;
		}

		// m_Loading stops OnApplicationPause from starting a second load while this one runs.
		m_Loading	= true;
		// Old items are removed before the request, so after an error the list stays empty.
		m_ScrollList.ClearList(true);

		AppGlobal.UnloadUnusedAssets();
		
		// prefetchit持ち.
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE)
		{
			// When a prefetch is running or finished, its result is used and the page argument is
			// ignored.
			yield return StartCoroutine(WaitPrefetch());
		}
		else
		{

			m_NetDebrisRaidList.page	= page;
			yield return StartCoroutine(m_NetAccess.Access(m_NetDebrisRaidList));
		}
		m_Loading	= false;

		// On error InitItems is skipped, so page labels and texts keep their previous values.
		if (m_NetDebrisRaidList.IsError())
		{
			yield break;
		}

		yield return StartCoroutine(InitItems());
	}

	private IEnumerator CoStart()
	{
		AppGlobal.GetArenaTransition();

		// A new back-key layer is pushed so the back key runs TapReturn, which removes it again.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapReturn);

		// BGM
		BGMManager.Play(BGMManager.RequestID.BGM_010);

		// The screen stays black while the first page loads and fades in only after success.
		FadeManager.SetBlack();

		yield return StartCoroutine(AccessPage(0));
		if (m_NetDebrisRaidList.IsError())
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

		// An extra half second with input locked when is_regist is 0.
		if (m_NetDebrisRaidList.ResponseData.data.is_regist == 0)
		{
			yield return new WaitForSeconds(0.5f);
		}

		if (UIManager.instance)
		{
			UIManager.instance.UnlockInput();
		}

		yield break;
	}

	private void Start()
	{
		StartCoroutine(CoStart());
	}
	
	private void SetBattleButtonEnable(bool state)
	{
		for (int i = 0; i < m_ScrollList.Count; ++i)
		{
			// Each item's fight button is switched through the first DebrisRaidListItemScript
			// found under it, inactive children included.
			m_ScrollList.GetItem(i).gameObject.GetComponentsInChildren<DebrisRaidListItemScript>(true)[0].SetButtonEnable(state);
		}
	}
	
	private void UpdateListChangeTM()
	{
		if (m_NetDebrisRaidList.ResponseData == null || m_NetDebrisRaidList.ResponseData.data == null)
		{
			return;
		}
		long	remainingSeconds	= ServerWebAccessMain.GetSecondsRemaining(m_NetDebrisRaidList.ResponseData.data.reload_tm);
		if (m_RemainingSeconds == remainingSeconds)
		{
			return;
		}

		// While the reload time is ahead, the prepare text and countdown show; at zero or below
		// the ready text replaces them.
		if (0 < remainingSeconds)
		{
			m_PrepareText.gameObject.SetActive(true);
			m_ReadyText.gameObject.SetActive(false);
			m_TimeText.gameObject.SetActive(true);
			m_TimeText.Text		= ServerWebAccessMain.GetStringFromSecond(remainingSeconds);
		}
		else
		{
			m_PrepareText.gameObject.SetActive(false);
			m_ReadyText.gameObject.SetActive(true);
			m_TimeText.gameObject.SetActive(false);
		}

		// Fight buttons follow the sign changes of the countdown: going from -1 to 30 disables
		// them, going from 1 to 0 enables them, and an unchanged sign leaves them alone.
		if (0 >= m_RemainingSeconds && 0 < remainingSeconds)
		{
			SetBattleButtonEnable(false);
		}
		if (0 >= remainingSeconds && 0 < m_RemainingSeconds)
		{
			SetBattleButtonEnable(true);
		}


		// Remembered so the next frame can skip an unchanged value and detect the zero crossing.
		m_RemainingSeconds	= remainingSeconds;
	}

	private void Update()
	{
		UpdateListChangeTM();
	}

	
	// ボタン.
	private void TapMenu()
	{
		UICommon	uiCommon	= GetComponent<UICommon>();
		if (uiCommon)
		{
			uiCommon.SendMessage("PushOtherButton");
		}
	}

	// ボタン.
	private void TapPurchase()
	{
		NextScene("ArenaPointShop");
	}

	// ボタン.
	private void TapReport()
	{
		NextScene("Report");
	}

	// ボタン.
	private void TapRanking()
	{
		NextScene("Ranking");
	}

	// ボタン.
	private void TapReturn()
	{
		// Records DebrisRaid as the arena transition and undoes the back-key layer pushed in
		// CoStart.
		AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.DebrisRaid);

		QuitManager.UnregisterBackDelegate(TapReturn);
		QuitManager.PopBackDelegate();

		NextScene("ArenaTop");
	}

	//! 暗転してから次シーンへ.
	protected IEnumerator WaitFadeOut(string next_scene)
	{
		// The next scene's network prefetch starts before the fade, so it can run during the 0.2
		// second blackout.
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
		AppGlobal.SetArenaTransition(AppGlobal.ArenaTransition.DebrisRaid);

		StartCoroutine(WaitFadeOut(next_scene));
	}


	
	private void SetPage(int page)
	{
		if (page != m_CurrentPage)
		{
			StartCoroutine(AccessPage(page));
		}
	}
	
	// ボタン.
	private void TapNext()
	{
		// Clamped to the last page: from page 3 of 3, Next gives min(4, 3) = 3, which SetPage
		// ignores.
		int currentDebuf	= Math.Min(m_CurrentPage + 1, m_TotalPage);
		SetPage(currentDebuf);
	}
	// ボタン.
	private void TapBefore()
	{
		// Clamped to page 1, so Before on page 1 makes no request.
		int currentDebuf	= Math.Max(m_CurrentPage - 1, 1);
		SetPage(currentDebuf);
	}
	// ボタン.
	private void TapFirst()
	{
		SetPage(1);
	}
	// ボタン.
	private void TapLast()
	{
		SetPage(m_TotalPage);
	}

	
	private void TapBattle(DebrisRaidListItemScript script)
	{
		// A fight is refused only when both the normal count and the cp count are used up; either
		// one left is enough.
		if (m_NetDebrisRaidList.ResponseData.data.remain <= 0 && m_NetDebrisRaidList.ResponseData.data.cp_remain <= 0)
		{
			StartCoroutine(FlowDisablePlay());
		}
		else
		{
			StartCoroutine(FlowExecMng(script));
		}
	}
	
	// タイムオーバー.
	private void TimeOver()
	{
		// Passed to each item as its time-over callback; reloads the page that is showing.
		StartCoroutine(AccessPage(m_CurrentPage));
	}
	
	private IEnumerator FlowDisablePlay()
	{
		GameObject		window			= (GameObject)Instantiate(ResourceManager.Load("SIM/Arena/DebrisRaidList/Prefabs/DebrisRaidListMessageWindow"));
		window.transform.Translate(0,0,-1);
		SceneManager.AppendSceneRoot(window);

		// @Debug Message
		string			message			= MLTable.GetString(377);
		// The [TIME_01] placeholder is filled with the server's recover_tm string as is.
		message	= message.Replace("[TIME_01]", m_NetDebrisRaidList.ResponseData.data.recover_tm);
		SetGenericWindowText(window, message);

		// Wait Touch Close Button.
		PoleGenericWindowScript		poling			= window.GetComponent<PoleGenericWindowScript>();
		while (poling.Status == PoleGenericWindowScript.STATUS.NOT_CLOSED)
		{
			yield return null;
		}
		
		// Closemode.
		Destroy(window);
	}

	private void SetGenericWindowText(GameObject windowObj, string message)
	{
		GenericWindow genericWindow = windowObj.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
		genericWindow.m_Text = message;
	}

	private void RegisterUnitSelectBackKeyDlgt()
	{
		if (m_RegisterdUnitSelectBackKey)	return;

		m_RegisterdUnitSelectBackKey = true;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(unt_Close_cb);
	}
	
	//! ユニット選択から抜けた時にコールバックリストを解除する.
	protected void UnregisterUnitSelectBackKeyDlgt()
	{
		if (!m_RegisterdUnitSelectBackKey)	return;
		
		m_RegisterdUnitSelectBackKey = false;
		QuitManager.UnregisterBackDelegate(unt_Close_cb);
		QuitManager.PopBackDelegate();
	}


	//　ユニット選択の戻る通常.
	public void unt_Close_cb()
	{
		unt_Cancel_cb();
	}
	//　ユニット選択のOK通常.
	public void unt_OK_cb()
	{
		m_UnitSelect = UnitSelect.OK;
	}
	//　ユニット選択のキャンセル通常.
	public void unt_Cancel_cb()
	{
		m_UnitSelect = UnitSelect.Cancel;
	}
	//　ユニット選択の確定通常.
	public void unt_ConfirmUnit_cb()
	{
		m_UnitSelect = UnitSelect.Unit;
	}

	
	// 攻撃を開始する.
	private IEnumerator FlowExecMng(DebrisRaidListItemScript script)
	{
		// Re-entry guard: a tap while a flow is running starts nothing.
		if (m_StartFlow)	yield break;
		
		m_StartFlow	= true;
		// All fight buttons stay off for the whole flow and come back on when FlowExec ends,
		// whichever way it ends.
		this.SetBattleButtonEnable(false);

		yield return StartCoroutine(FlowExec(script));

		this.SetBattleButtonEnable(true);
		m_StartFlow	= false;
	}

	// 攻撃を開始する.
	private IEnumerator FlowExec(DebrisRaidListItemScript script)
	{
		//デッキリスト入手.
		yield return StartCoroutine(m_NetAccess.Access(m_NetMonsterView));
		if (m_NetMonsterView.IsError())
		{
			yield break;
		}

		// ユニット選択ウィンドウのボタン入力受付リセット.
		m_UnitSelect	= UnitSelect.None;
		int deckIndex	= 0;
		int fieldId		= 0;
		RegisterUnitSelectBackKeyDlgt();


		GameObject	go			= (GameObject)Instantiate(ResourceManager.Load("SIM/Map/Prefabs/Window/UnitSelectWindow"));
		SceneManager.AppendSceneRoot(go);
		// The window stays at z 10000 until its buttons are wired, then moves to z -5.
		go.transform.position		= new Vector3(0.0f, 0.0f, 10000.0f);
		yield return null;
		UnitSelectWindow	SelectWindow			= go.GetComponent<UnitSelectWindow>();

		SIM_OtherCityTask[]	other_town_task			= null;
		SIM_MonsterTown[]	tonws					= m_NetMonsterView.ResponseData.towns;
		// Each town becomes a field entry for the window with every task count and type set to 0;
		// without towns the list stays null.
		if (tonws != null && tonws.Length > 0)
		{
			other_town_task		= new SIM_OtherCityTask[tonws.Length];
			for (int i = 0; i < tonws.Length; ++i)
			{
				other_town_task[i]					= new SIM_OtherCityTask();
				SIM_OtherCityTask	other_data			= other_town_task[i];
				other_data.field_id						= tonws[i].field_id;
				other_data.name							= tonws[i].field_name;
				other_data.build_task					= 0;
				other_data.create_task					= 0;
				other_data.sortie_task					= 0;
				other_data.return_task					= 0;
				other_data.type							= 0;
				other_data.sub_type						= 0;
			}
		}
		SIM_MonsterViewMini.Unit[] units = null;
		List<SIM_MonsterViewMini.Unit>	unitlist			= new List<SIM_MonsterViewMini.Unit>();
		SIM_Commander[]		commanders				= m_NetMonsterView.ResponseData.commanders;
		SIM_MonsterUnit[]	simunits				= m_NetMonsterView.ResponseData.units;
		// Units are kept only when their commander uniq_id matches a commander's u_id; that
		// commander's c_id is copied, and unmatched units are skipped.
		if (commanders != null
		 && commanders.Length > 0
		 && simunits != null
		 && simunits.Length > 0)
		{
			for (int i = 0; i < simunits.Length; ++i)
			{
				SIM_MonsterViewMini.Unit unit = new SIM_MonsterViewMini.Unit();
				bool	found = false;
				for (int c = 0; c < commanders.Length; ++c)
				{
					if (commanders[c].uniqData.u_id == simunits[i].commander.uniq_id)
					{
						unit.commander_id	= commanders[c].c_id;
						found				= true;
						break;
					}
				}
				if (!found)	continue;

				unit.deck_idx					= simunits[i].deck_idx;
				unit.field_id					= simunits[i].field_id;
				unit.sortie_code				= simunits[i].sortie_code;
				unitlist.Add(unit);
			}
		}
		// The list is copied to an array only when not empty, so units stays null when no unit
		// matched.
		if (unitlist.Count > 0)
		{
			units	= new SIM_MonsterViewMini.Unit[unitlist.Count];
			for (int i = 0; i < unitlist.Count; ++i)
			{
				units[i]				= unitlist[i];
			}
		}

		// With no usable unit or no town, a message is shown and the flow ends instead of opening
		// the selection.
		if (units == null || other_town_task == null)
		{
			GameObject		window			= (GameObject)Instantiate(ResourceManager.Load("SIM/Arena/DebrisRaidList/Prefabs/DebrisRaidListMessageWindow"));
			window.transform.Translate(0,0,-1);
			SceneManager.AppendSceneRoot(window);

			// @Debug Message
			string			message			= MLTable.GetString(203);
			GenericWindow genericWindow = window.GetComponentInChildren(typeof(GenericWindow)) as GenericWindow;
			genericWindow.m_Text = message;

			// Wait Touch Close Button.
			PoleGenericWindowScript		poling			= window.GetComponent<PoleGenericWindowScript>();
			while (poling.Status == PoleGenericWindowScript.STATUS.NOT_CLOSED)
			{
				yield return null;
			}
			
			// Closemode.
			Destroy(window);
			// This exit also releases the unit window object and the back-key handler.
			Destroy(go);
			UnregisterUnitSelectBackKeyDlgt();
			yield break;
		}
		
		//　１C	ユニット選択を全て初期化
		SelectWindow.SetStatus(units, other_town_task, -1, false);
		SelectWindow.Show();

		// Get Button Component
		string[]		ary_name	=
		{
			"ButtonCancel",
			"ButtonClose",
			"ButtonConfirm",
			"ButtonOK",
		};
		// Buttons named in the list get this script as their invoke target; any other button keeps
		// its own.
		UIButton[]		ary_btn		= go.GetComponentsInChildren<UIButton>();
		foreach (UIButton button in ary_btn)
		{
			foreach (string name in ary_name)
			{
				if (button.name != name)	continue;
				
				button.scriptWithMethodToInvoke = this;
				break;
			}
		}
		go.transform.localPosition		= new Vector3(0.0f, 0.0f, -5.0f);

		// ユニット選択等が決定するまで待つ.
		while (m_UnitSelect == UnitSelect.None)
		{
			// Polls every frame until a button callback or the back key changes m_UnitSelect.
			yield return null;
		}
		UnregisterUnitSelectBackKeyDlgt();

		// The Unit choice leaves for unit editing, handing over the selected deck and field plus
		// the raid data and the boss uniq_id.
		if (m_UnitSelect == UnitSelect.Unit)
		{
			int		tmp_deckIdx		= 0;
			int		tmp_fieldId		= AppGlobal.fieldID;
			// tmp_fieldId is passed in by ref as the current global field id, and the window may
			// overwrite it.
			SelectWindow.GetSelectedUnitDeckIndex(ref tmp_deckIdx, ref tmp_fieldId);

			AppGlobal.fieldToUnitMarchInfo			= new AppGlobal.FieldToUnitMarchInfo(0, 0, tmp_fieldId, tmp_deckIdx, string.Empty);
			AppGlobal.debrisraidToUnitMarchInfo		= new AppGlobal.DebrisRaidToUnitMarchInfo(m_NetDebrisRaidList.ResponseData.data, script.DebrisRaidMonster.uniq_id);
			NextScene("UnitEdit");
			yield break;
		}

		string	fieldName	= string.Empty;
		SelectWindow.GetSelectedUnit(ref deckIndex, ref fieldId, ref fieldName);
		Destroy(go);

		// キャンセルモードだったら終了する.
		if (m_UnitSelect == UnitSelect.Cancel)	yield break;

		GameObject						goFlow			= (GameObject)Instantiate(ResourceManager.Load("SIM/Arena/ExecFlow/Prefabs/DebrisRaidExecFlow"));
		DebrisRaidExecFlowScript		scriptFlow		= goFlow.GetComponent<DebrisRaidExecFlowScript>();

		// The flow object is kept after completion, since its result is read below before it is
		// destroyed here.
		scriptFlow.m_SuisideWhenCompleted	= false;
		scriptFlow.Begin(m_NetDebrisRaidList.ResponseData.data, script.DebrisRaidMonster.uniq_id, fieldId, deckIndex, null);
		while (scriptFlow.GetResult() == DebrisRaidExecFlowScript.RESULT.NONE)
		{
			yield return null;
		}

		DebrisRaidExecFlowScript.RESULT	ret	= scriptFlow.GetResult();
		scriptFlow		= null;
		Destroy(goFlow);

		//　討伐終了して、ログ再生へ＆報告.
		if (ret == DebrisRaidExecFlowScript.RESULT.DONE)
		{
			// Only a DONE result marks the report as having debris and plays the battle log; other
			// results stay on this screen.
			ReportContextScript.m_HasDebris = true;

			NextScene("AnimationLog");
		}
	}

	private void OnApplicationPause(bool pause)
	{
		// The resume reload is skipped during a raid flow or a load in progress; pausing itself
		// does nothing.
		if (m_StartFlow || m_Loading)	return;

		if (!pause)
		{
			StartCoroutine(AccessPage(m_CurrentPage));
		}
	}


	//! デブリ討伐結果.
	public class CNetArenaDebrisRaidList : Shop.INetAccessRequest
	{
		protected SimArenaDebrisRaidListResponse m_Response = new SimArenaDebrisRaidListResponse();

		public int page			{ get; set; }
		public SimArenaDebrisRaidListResponse ResponseData
		{
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimArenaDebrisRaidList.callDelegate(true, dlgt, this.page);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
	
	public class CNetMonsterView : Shop.INetAccessRequest
	{
		protected SIM_MonsterView          m_View;
		protected CIResponse               m_Response = new CIResponse();

		public SIM_MonsterView ResponseData
		{
			get { return m_View; }
		}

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
			// The parsed view is stored in m_View and read through ResponseData.
			ServerUtility.Parse_SIM_MonsterView(dict, out m_View) ;
		}
	}
}
