/*
 * Runs the city's area-opening menu as a child of a City object. StartProc loads the target area
 * and, when the area's monster_level is above zero, picks the first level-0 battle facility as the
 * sortie target. It then shows either the open-area window or, when march info is given, the march
 * confirmation directly. The sortie path fetches monster data from the server, shows unit
 * selection, then confirmation, then sends a lair battle request. The open path asks for
 * confirmation, sends an area-open request, then shows the extended-area and reward windows; each
 * window registers its own back-key delegate behind a flag, and both termination methods
 * unregister all of them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class CityOpenAreaManager : MonoBehaviour
{
	/// <summary>
	/// Serves as the march time and server-time offset on the confirm window, and as the cap
	/// applied to ServerWebAccessMain.ReloadTime after a successful lair battle request.
	/// </summary>
	public const int	SORTIE_SECOND	= 10;	// 移動時間

	/// <summary>
	/// Loaded by StartProc; its id, floor and reward_cp are read later by the unit-select check,
	/// NormalTermination and the reward window.
	/// </summary>
	SIM_CityArea		m_AreaStatus;

	// 兵士生産施設
	List<CityFacility.Data>	m_FacilityList;

	/// <summary>
	/// Filled only by CityMonsterView_dlgt, so it stays null when the confirm window is shown
	/// straight from march info, and DisplayConfirmWindow then skips the stamina lookup.
	/// </summary>
	SimFieldMonsterViewResponse		m_MonsterViewResponse;

	// 出撃ウインドウ
	UnitSelectWindow				m_CitySortieWindow = null;
	MarchConfirm				m_CitySortieConfirmWindow = null;

	// なわばりを解放するウインドウ
	GameObject m_ExtendedAreaWindow = null;

	public SIM_CityArea AreaStatus { get { return m_AreaStatus; } }
	public List<CityFacility.Data> FacilityList { get { return m_FacilityList; } }

	/// <summary>
	/// Taken from the parent in Start, so the manager must be parented under a City object before
	/// StartProc runs.
	/// </summary>
	City m_City = null;
	public City City { get { return m_City; } }

	private AppGlobal.UnitToFieldMarchInfo m_MarchInfo;
	/// <summary>
	/// Write-only from outside. When non-null, deck and field come from it instead of the
	/// unit-select window; cfm_Back_cb clears it.
	/// </summary>
	public AppGlobal.UnitToFieldMarchInfo MarchInfo
	{
		set { m_MarchInfo = value; }
	}

	/// <summary>
	/// Set true before the monster-view request and cleared by its callback; OpenUnitSelectWindow
	/// yields each frame while it is true.
	/// </summary>
	private bool m_NetAccess = false;
	/// <summary>
	/// Null means no sortie target, which disables the sortie button; cfm_Sortie_cb reads its
	/// m_Position, so sortie needs it set.
	/// </summary>
	CityFacility.Data m_CitySortieFacility = null;
	/// <summary>
	/// Lets StartProc call Start before Unity does, so m_City is ready immediately after
	/// instantiation while the later engine call does nothing.
	/// </summary>
	private bool	m_StartCalled		= false;

	// Use this for initialization
	void Start ()
	{
		if (m_StartCalled)
		{
			return;
		}

		m_City = transform.parent.GetComponent<City>();
		
		m_StartCalled = true;
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void OnDestroy()
	{
		// キャンセルで終わった時のため
		if(m_City.Mode == City.EXEC_MODE.EM_ERROR)
		{
			m_City.BeforeErrorMode = City.EXEC_MODE.EM_NORMAL;
		}
		m_CitySortieWindow = null;
		m_CitySortieConfirmWindow = null;
	}

	public void StartProc(AppGlobal.UnitToFieldMarchInfo info = null)
	{
		Start();
		this.MarchInfo = info;

		City.SetMode( City.EXEC_MODE.EM_OPEN_AREA_MENU );

		// With march info the area index comes from info.type, for example a march to area 5 loads
		// area 5's status and facilities; otherwise the city's ExtendAreaNo is used.
		int nIndex = (info != null
			? info.type
			: m_City.ExtendAreaNo);
		m_AreaStatus = AppGlobal.GetCityArea(nIndex);
		m_FacilityList = m_City.gameObject.GetComponent<CityArea>().GetFacilityInArea(nIndex);

		// Reset so a target chosen in an earlier call cannot carry over into an area without
		// monsters.
		m_CitySortieFacility = null;

		// モンスターが出没している
		if(0 < m_AreaStatus.monster_level)
		{
			// ひとつに絞る
			foreach(CityFacility.Data facility in m_FacilityList)
			{
				// 建設途中のはとばす
				if(0 != facility.m_Level)
				{
					continue;
				}

				// The facility id is looked up as a tile type, and the loop stops at the first one
				// whose is_battle is nonzero.
				CityTileDataBase.Type t = AppGlobal.GetCityTileType((int)facility.m_Id);
				if(0 != t.is_battle)
				{
					m_CitySortieFacility = facility;
					break;
				}
			}
		}


                // With march info the confirm window is built now and shown one frame later
                // through the wait flag.
                if(m_MarchInfo == null)
                {
			OpenExtendAreaWindow();
                }
		else
		{
			SetMarchConfirmWindow();
			StartCoroutine(DisplayConfirmWindow(true));
 		}
	}

	/// <summary>
	/// OpenAreaWindow
	/// </summary>
	public void OpenExtendAreaWindow()
	{
		// インスタンス化
		GameObject obj = Instantiate(ResourceManager.Load("SIM/City/Prefabs/OpenAreaWindow")) as GameObject;
		// Parented under the manager so it is destroyed together with it.
		obj.transform.parent = this.transform;

		// 出撃ボタンを有効化するか
		obj.GetComponent<CityOpenArea>().SetButtonType(m_CitySortieFacility != null
			? true
			: false);
	}


	/// <summary>
	/// Each window's back-key registration is guarded by its own flag, which keeps QuitManager
	/// pushes and pops balanced when the termination methods unregister all three.
	/// </summary>
	protected bool m_RegisterdUnitSelectBackKey = false;

	/// <summary>
	/// Pushes a new back-delegate level before registering; the matching unregister method removes
	/// the delegate first, then pops.
	/// </summary>
	private void RegisterUnitSelectBackKeyDlgt()
	{
		if (m_RegisterdUnitSelectBackKey)
		{
			return;
		}
		m_RegisterdUnitSelectBackKey = true;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.unt_Close_cb);
	}

	protected void UnregisterUnitSelectBackKeyDlgt()
	{
		if (!m_RegisterdUnitSelectBackKey)
		{
			return;
		}
		m_RegisterdUnitSelectBackKey = false;
		QuitManager.UnregisterBackDelegate(this.unt_Close_cb);
		QuitManager.PopBackDelegate();
	}
	/// <summary>
	/// SortieUnitSelect
	/// </summary>
	public void UnitSelectWindow()
	{
		StartCoroutine(OpenUnitSelectWindow());
	}
	/// <summary>
	/// Either shows the blocking notice below, or requests monster data, waits for it, checks that
	/// sortie is allowed, and builds the unit-select and hidden confirm windows.
	/// </summary>
	public IEnumerator OpenUnitSelectWindow()
	{
		// For area id 34 while the town's final_area_flag is 0, the flow shows an OK-only message
		// and ends without contacting the server.
		if(this.m_AreaStatus.id == 34 &&
		   this.m_City.TownData.final_area_flag == 0)
		{
			this.m_City.FrameUI.m_SimWindow.Open(MLTable.GetString(332),
						GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK);
			this.m_City.FrameUI.m_SimWindow.SetOkButtonMethodToInvoke(null, string.Empty);
			this.m_City.FrameUI.m_SimWindow.SetCancelButtonMethodToInvoke(null,string.Empty);
			
			// Polls the dialog every frame until the user answers.
			while(this.m_City.FrameUI.m_SimWindow.EndType == SimWindow.END_TYPE.NONE)
			{ yield return null; }
			
			this.m_City.FrameUI.m_SimWindow.Close();
			this.NormalTermination();
			yield break;
		}
		
		// アクセス中
		m_NetAccess = true;
		
		SimIndicator.Start(true);	// アクセスインジケータON
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimFieldMonsterView.callDelegate(true,
		                                                        this.CityMonsterView_dlgt,
		                                                        AppGlobal.fieldID,
		                                                        false,
		                                                        true);
		ServerWebAccessMain.Request(req);	// 要求
		// The callback clears the flag on both success and error, so this loop always ends once a
		// response is parsed.
		while (m_NetAccess)
		{
			yield return null;
		}
		
		// When sortie is not allowed, the flow ends normally and the server response is reused as
		// the error dialog with replaced text.
		if(!ServerUtility.IsSortieEnable(m_MonsterViewResponse.m_data))
		{
			this.NormalTermination();
			
			this.m_MonsterViewResponse.error = MLTable.GetString(203);
			m_City.DisplayErrorDialog(this.m_MonsterViewResponse, true, City.EXEC_MODE.EM_ERROR);
			yield break;
		}

		// Input is locked with -1 while the window is built, then set to 0.2 once it is shown.
		m_City.FrameUI.SetInvalidInputSecond(-1f);
		RegisterUnitSelectBackKeyDlgt();

		// 出撃ウインドウインスタンス化
		GameObject sortieWindow = Instantiate(ResourceManager.Load("SIM/Map/Prefabs/Window/UnitSelectWindow")) as GameObject;
		// Parked at z 10000 for the one-frame wait, then parented under the manager at local z -5.
		sortieWindow.transform.position = new Vector3(0.0f,
		                                              0.0f,
		                                              10000.0f);
		yield return null;
		
		m_CitySortieWindow = sortieWindow.GetComponent<UnitSelectWindow>();
		m_CitySortieWindow.SetStatus(this.m_MonsterViewResponse.m_data.units,
		                             m_City.TownData.other_town_task,
		                             -1,
		                             false);
		m_CitySortieWindow.Show();

		// コールバック設定
		UIButton[] buttons = sortieWindow.GetComponentsInChildren<UIButton>();
		// Only buttons with these four names send their clicks to this manager; other buttons keep
		// their prefab target.
		for (int i = 0; i < buttons.Length; ++i)
		{
			UIButton button = buttons[i];
			string button_name = button.name;
			switch (button_name)
			{
			case "ButtonCancel":
			case "ButtonClose":
			case "ButtonConfirm":
			case "ButtonOK":
				button.scriptWithMethodToInvoke = this;
				break;
			default:
				break;
			}
		}

		// Created now but hidden, so unt_OK_cb can show it later without a frame wait.
		this.SetMarchConfirmWindow();

		m_CitySortieWindow.transform.parent = this.transform;
		sortieWindow.transform.localPosition = new Vector3(0, 0, -5);
		
		m_City.FrameUI.SetInvalidInputSecond(0.2f);
		
		yield break;
	}
	

	/// <summary>
	/// Parses into a fresh response object. On an error code it shows the dialog and ends the flow
	/// abnormally.
	/// </summary>
	private CIResponse CityMonsterView_dlgt(ServerWebRequest req)
	{
		this.m_MonsterViewResponse = new SimFieldMonsterViewResponse();
		SimFieldMonsterView.Parse(req.stReturn, this.m_MonsterViewResponse);
		if (ServerWebAccessMain.IsErrorErrorCode(this.m_MonsterViewResponse.res_code))
		{
			m_City.DisplayErrorDialog(this.m_MonsterViewResponse, false, City.EXEC_MODE.EM_ERROR);
			this.AbnormalTermination();
		}
		m_NetAccess = false;		// アクセス終了
		return this.m_MonsterViewResponse;
	}


	/// <summary>
	/// Same guarded pattern as the unit-select window, with the back key routed to cfm_Back_cb.
	/// </summary>
	protected bool m_RegisterdMarchConfirmBackKey = false;

	private void RegisterMarchConfirmBackKeyDlgt()
	{
		if (this.m_RegisterdMarchConfirmBackKey)
		{
			return;
		}
		this.m_RegisterdMarchConfirmBackKey = true;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.cfm_Back_cb);
	}

	protected void UnregisterMarchConfirmBackKeyDlgt()
	{
		if (!this.m_RegisterdMarchConfirmBackKey)
		{
			return;
		}
		this.m_RegisterdMarchConfirmBackKey = false;
		QuitManager.UnregisterBackDelegate(this.cfm_Back_cb);
		QuitManager.PopBackDelegate();
	}

	private void SetMarchConfirmWindow()
	{
		// インスタンス化
		GameObject obj = Instantiate(ResourceManager.Load("SIM/Map/Prefabs/Window/MarchConfirm")) as GameObject;

		m_CitySortieConfirmWindow = obj.GetComponent<MarchConfirm>();

		// コールバック設定
		UIButton[] buttons = obj.GetComponentsInChildren<UIButton>();
		for (int i = 0; i < buttons.Length; ++i)
		{
			UIButton button = buttons[i];
			// Every button in the confirm window targets this manager, including the disabled one.
			button.scriptWithMethodToInvoke = this;
			string button_name = button.name;
			switch (button_name)
			{
			case "ButtonReinforce":		// 派遣ボタンは無効にしておく
				button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
				break;
			default:
				break;
			}
		}
		// 補強戦デフォルトでは非表示
		m_CitySortieConfirmWindow.transform.parent = this.transform;
		// Sits at local z -6, next to the unit-select window's -5.
		m_CitySortieConfirmWindow.transform.localPosition = new Vector3(0, 0, -6);
		m_CitySortieConfirmWindow.Hide();
	}

	/// <summary>
	/// Builds the confirm data with distance 0 and a march time of SORTIE_SECOND. For example, a
	/// CurrentTime of 1000 gives a server_tm of 1010.
	/// </summary>
	private IEnumerator DisplayConfirmWindow(bool wait = false)
	{
		this.RegisterMarchConfirmBackKeyDlgt();

		SIM_FieldBattleMarchConfirm confirm = new SIM_FieldBattleMarchConfirm();

		confirm.distance_m100 = 0;
		confirm.march_tm = SORTIE_SECOND;
		confirm.server_tm = ServerWebAccessMain.CurrentTime + SORTIE_SECOND;

		int deckIndex = 0;
		int fieldId = 0;
		string fieldName = string.Empty;

		if(m_MarchInfo != null)
		{
			deckIndex = m_MarchInfo.unit_idx;
			fieldId   = m_MarchInfo.from_field_id;
		}
		else
		{
			// Without march info, the deck and field come from the current unit selection.
			this.m_CitySortieWindow.GetSelectedUnit(ref deckIndex, ref fieldId, ref fieldName);
		}
		confirm.unit_idx = deckIndex;
		confirm.stamina_warn_msg = string.Empty;

		if (this.m_MonsterViewResponse != null &&
		    this.m_MonsterViewResponse.m_data != null)
		{
			SIM_MonsterViewMini.Unit foundunit = null;
			// A unit matches only when both field_id and deck_idx match. The warning text is
			// copied only if that unit's stamina_warning is nonzero.
			foreach (SIM_MonsterViewMini.Unit unit in this.m_MonsterViewResponse.m_data.units)
			{
				if (unit.field_id != fieldId)
				{
					continue;
				}
				if (unit.deck_idx != deckIndex)
				{
					continue;
				}
				foundunit = unit;
				break;
			}
			if (foundunit != null &&
			    foundunit.stamina_warning != 0)
			{
				confirm.stamina_warn_msg = this.m_MonsterViewResponse.m_data.stamina_warn_msg;
			}
		}
		// True only from StartProc, where the window was instantiated in the same frame.
		if (wait)
		{
			yield return null;
		}
		this.m_CitySortieConfirmWindow.Show();
		// Preparation mode 1 passes true, and any other value passes false.
		this.m_CitySortieConfirmWindow.SetStatus(confirm,AppGlobal.m_preparation_mode == 1 ? true : false);
		yield break;
	}

	public void unt_Close_cb()
	{
		this.unt_Cancel_cb();
	}
	
	/// <summary>
	/// Moves to the confirm window only when GetSelectedUnit reports a selection.
	/// </summary>
	public void unt_OK_cb()
	{
		if(this.m_MonsterViewResponse.m_data.units != null)
		{
			int deckIndex = 0;
			int fieldId = 0;
			string fieldName = string.Empty;

			if (this.m_CitySortieWindow.GetSelectedUnit
                (ref deckIndex, ref fieldId, ref fieldName))
			{
				this.m_CitySortieWindow.Hide();
				StartCoroutine(this.DisplayConfirmWindow(false));
			}
		}
	}

	/// <summary>
	/// Destroys both windows and reopens the open-area window. The back key reaches here through
	/// unt_Close_cb.
	/// </summary>
	public void unt_Cancel_cb()
	{
		this.UnregisterUnitSelectBackKeyDlgt();
		Destroy(m_CitySortieWindow.gameObject);
		Destroy(m_CitySortieConfirmWindow.gameObject);

		m_CitySortieWindow = null;
		m_CitySortieConfirmWindow = null;
		
		OpenExtendAreaWindow();
	}

	public void unt_ConfirmUnit_cb()
	{
		// fieldID starts as the current field and keeps that value unless the selection overwrites
		// it.
		int deckIndex = 0, fieldID = AppGlobal.fieldID;
		this.m_CitySortieWindow.GetSelectedUnitDeckIndex(ref deckIndex, ref fieldID);
	    AppGlobal.fieldToUnitMarchInfo = new AppGlobal.FieldToUnitMarchInfo(AppGlobal.fieldID,
	    	                                                                this.City.ExtendAreaNo,
	                                                                        fieldID,
	                                                                        deckIndex,
	                                                                        "City");
	    this.City.FrameUI.Common.PushUnitButton();
	}
	
	public void cfm_Sortie_cb()
	{
		int deckIndex = 0;
		int fieldId = 0;
		string fieldName = string.Empty;

		// Resolves deck and field exactly as DisplayConfirmWindow does, so the request matches
		// what was confirmed.
		if(m_MarchInfo != null)
		{
			deckIndex = m_MarchInfo.unit_idx;
			fieldId   = m_MarchInfo.from_field_id;
		}
		else
		{
			this.m_CitySortieWindow.GetSelectedUnit(ref deckIndex, ref fieldId, ref fieldName);
		}

		SimIndicator.Start(true);	// アクセスインジケータON
		ServerWebAccessMain.Wakeup();
		// Sends the chosen facility's two position values with the deck. The result arrives in
		// MonsterLairBattleAction_dlgt.
		ServerWebRequest req = SimMonsterLairBattle.callDelegate(true,
		                                                         this.MonsterLairBattleAction_dlgt,
		                                                         fieldId,
		                                                         this.m_CitySortieFacility.m_Position[0],
		                                                         this.m_CitySortieFacility.m_Position[1],
		                                                         deckIndex);
		ServerWebAccessMain.Request(req);	// 要求
	}

	private CIResponse MonsterLairBattleAction_dlgt(ServerWebRequest req)
	{
		SimMonsterLairBattle.Response res = new SimMonsterLairBattle.Response();
		res.Parse(req.stReturn);
		if (ServerWebAccessMain.IsErrorErrorCode(res.res_code))
		{
			m_City.DisplayErrorDialog(res, false, City.EXEC_MODE.EM_ERROR);
			this.AbnormalTermination();
		}
		else
		{
			if(res.m_WIn)
			{
			}

			// ロード時間を出撃時間としてセット
			if(SORTIE_SECOND < ServerWebAccessMain.ReloadTime)
			{
				ServerWebAccessMain.ReloadTime = SORTIE_SECOND;
				this.m_City.GetComponent<CityFacility>().SetSmoke(m_CitySortieFacility);
			}

			this.NormalTermination();
		}
		m_NetAccess = false;		// アクセス終了
		return res;
	}
	public void cfm_Close_cb()
	{
		this.UnregisterMarchConfirmBackKeyDlgt();
		this.NormalTermination();
	}
	/// <summary>
	/// Without march info, it returns to the existing unit window and refreshes it. With march info
	/// there is no unit window yet, so it starts the server-backed unit selection and clears the
	/// march info so later steps use the selection.
	/// </summary>
	public void cfm_Back_cb()
	{
		this.UnregisterMarchConfirmBackKeyDlgt();
		if(m_MarchInfo == null)
		{
			// 出撃ウインドウに戻る
			m_CitySortieWindow.Show();
			m_CitySortieWindow.SetStatus(this.m_MonsterViewResponse.m_data.units, m_City.TownData.other_town_task, -1, false);
			m_CitySortieConfirmWindow.Hide();
		}
		else
		{
			this.UnitSelectWindow();
			this.MarchInfo = null;
			m_CitySortieConfirmWindow.Hide();
		}
	}
//////////////////////////////////////////////////////////////////////////////////////
	#region OpenAreaWindow
	/// <summary>
	/// OpenAreaWindow
	/// </summary>
	public void OpenExtendAreaConfirmWindow()
	{
		string str = MLTable.GetString(59);
		m_City.OpenWIndow(str, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false);
		m_City.FrameUI.m_SimWindow.SetCancelButtonMethodToInvoke(this, "CancelExtendAreaConfirmWindow");
		m_City.FrameUI.m_SimWindow.SetOkButtonMethodToInvoke(this, "ExtendArea");
	}

	public void CancelExtendAreaConfirmWindow()
	{
		// Closes the dialog back into the open-area menu mode before reopening the window.
		m_City.CloseWindow(City.EXEC_MODE.EM_OPEN_AREA_MENU);
		OpenExtendAreaWindow();
	}


	/// <summary>
	/// ExtendArea
	/// </summary>
	public void ExtendArea()
	{
		StartCoroutine(ExtendArea_Coroutine());
	}

	/// <summary>
	/// Locks all input, waits one frame, then closes the dialog in normal mode and sends the open
	/// request for ExtendAreaNo. The lock is lifted in AreaOpen_dlgt.
	/// </summary>
	private IEnumerator ExtendArea_Coroutine()
	{
		m_City.FrameUI.SetInvalidInputSecondAll(-1.0f);

		yield return null;

		m_City.CloseWindow(City.EXEC_MODE.EM_NORMAL);

		SimIndicator.Start(true);	// アクセスインジケータON
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimCityAreaOpen.callDelegate(true,
		                                                     this.AreaOpen_dlgt,
		                                                     m_City.ExtendAreaNo);
		ServerWebAccessMain.Request(req);
		yield break;
	}

	private CIResponse AreaOpen_dlgt(ServerWebRequest req)
	{
		SimCityAreaOpen.Response res = new SimCityAreaOpen.Response();
		// A transport failure sets error mode and ends without a dialog. A nonzero res_code shows
		// the server error instead.
		if(req.isDone && req.error == null)
		{
			res.Parse(req.stReturn);
	        if (res.res_code == 0)
	        {
				// グラウンドマテリアルの更新
				this.m_City.gameObject.GetComponent<CityArea>().Ground.SetGroundMaterial(m_City.ExtendAreaNo, CityFacility.MATERIAL_TYPE.MT_NORMAL, true);
				CityAreaEx.SetOpen(m_City.ExtendAreaNo);
				OpenExtendedAreaWindow();

				// Reset only after the ground, open flag and window have used the current
				// ExtendAreaNo.
				m_City.ExtendAreaNo = -2;
			}
			else
			{
				m_City.DisplayErrorDialog(res, false, City.EXEC_MODE.EM_ERROR);
				this.AbnormalTermination();
			}
		}
		else
		{
			City.SetMode(City.EXEC_MODE.EM_ERROR);
			this.AbnormalTermination();
		}
		// Runs on every path, replacing the full input lock set in ExtendArea_Coroutine.
		m_City.FrameUI.SetInvalidInputSecond(0.2f);
		return res;
	}

	#endregion
/////////////////////////////////////////////////////////////////////////////////////
	///OpenAreaReward
	
	protected bool m_RegisterdExtendBackKey = false;

	/// <summary>
	/// The back key on the extended-area window acts as its OK button.
	/// </summary>
	private void RegisterExtendBackKeyDlgt()
	{
		if (this.m_RegisterdExtendBackKey)
		{
			return;
		}
		this.m_RegisterdExtendBackKey = true;
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(this.PushExtendedAreaWindowOk);
	}

	protected void UnregisterExtendBackKeyDlgt()
	{
		if (!this.m_RegisterdExtendBackKey)
		{
			return;
		}
		this.m_RegisterdExtendBackKey = false;
		QuitManager.UnregisterBackDelegate(this.PushExtendedAreaWindowOk);
		QuitManager.PopBackDelegate();
	}
	#region AreaOpenReward
	public void OpenExtendedAreaWindow()
	{
		RegisterExtendBackKeyDlgt();
		m_ExtendedAreaWindow = Instantiate(ResourceManager.Load("SIM/City/Prefabs/ExtendAreaWindow")) as GameObject;
		m_ExtendedAreaWindow.transform.parent = this.transform;
		
		// Parented under the window so the sound object is destroyed with it.
		GameObject instance = SEManager.LoadSeInstantiate("SE/AudioSources/JIN_102");
		if (instance != null)
		{
			instance.transform.parent = m_ExtendedAreaWindow.transform;
		}
		
		GenericWindow genericWindow = m_ExtendedAreaWindow.GetComponentInChildren<GenericWindow>();
		genericWindow.m_OkButton.GetComponent<UIButton>().scriptWithMethodToInvoke = this;
	}

	/// <summary>
	/// The reward window must be a child of this manager, because its Start finds the manager
	/// through transform.parent.
	/// </summary>
	public void PushExtendedAreaWindowOk()
	{
		UnregisterExtendBackKeyDlgt();
		Destroy(m_ExtendedAreaWindow);
		m_ExtendedAreaWindow = null;
		
		GameObject obj = Instantiate(ResourceManager.Load("SIM/City/Prefabs/OpenAreaRewardWindow")) as GameObject;
		obj.transform.parent = this.transform;
	}
	#endregion
/////////////////////////////////////////////////////////////////////////////////////


	/// <summary>
	/// 終了処理
	/// </summary>
	public void NormalTermination()
	{
		UnregisterMarchConfirmBackKeyDlgt();
		UnregisterUnitSelectBackKeyDlgt();
		UnregisterExtendBackKeyDlgt();


		// 開放申請し終わった時・最終エリア
		if(CityAreaEx.IsFloorAllOpen(m_AreaStatus.floor + 1))
		{
			m_City.FrameUI.Common.PushCityButton();
		}
		// 普通に解放申請した時
		else
		{
			m_City.FrameUI.SetInvalidInputSecond(0.2f);
			City.SetMode(City.EXEC_MODE.EM_NORMAL);
			Destroy(this.gameObject);
		}
	}


	/// <summary>
	/// 終了処理
	/// </summary>
	public void AbnormalTermination()
	{
		UnregisterMarchConfirmBackKeyDlgt();
		UnregisterUnitSelectBackKeyDlgt();
		UnregisterExtendBackKeyDlgt();

		Destroy(this.gameObject);
	}
/////////////////////////////////////////////////////////////////////////////////////
}
