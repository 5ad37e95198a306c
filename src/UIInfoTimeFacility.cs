/*
 * Shows the city's construction queue and keeps its remaining times ticking. The queue lives in
 * static arrays, so the static queries work without an instance, and BuildNow and BuildReserve
 * hold the counts from the last list build. OnEnable does nothing until Start has found SimUI. In
 * the City scene it clears the list and calls SetCityTask, which sizes the time-text arrays, lets
 * AddFacilityData add a row per build task and renders the names once. Update rewrites each stored
 * time text every frame. The complete-all button asks for confirmation, then sends an
 * immediate-build request for the current field.
 */
using UnityEngine;

public class UIInfoTimeFacility : UIInfoRoot
{
	public GameObject		m_BuildPrefab;
	public GameObject		m_CompBuildButtonPrefab;
	public ArrowSliderScript	m_ArrowSliderObject;

	public GameObject		m_TimeTab;
	public SystemFontRenderManager	m_TextManagerObject;

	float				m_OffsetRenderV;

	/// <summary>
	/// Static, so shared by every instance; Awake and each Clear method reset them, also drop both
	/// time-text arrays and empty the list.
	/// </summary>
	public	static SIM_CityTaskBuild[]	m_TaskBuild;
	public	static SIM_CityTaskDestroy[]	m_TaskDestroy;

	public static SpriteText[]		m_TaskBuildTimeText;
	public static SpriteText[]		m_TaskDestroyTimeText;

	static byte			m_BuildNow;
	public static byte BuildNow
	{
		get
		{
			return m_BuildNow;
		}
	}
	static byte			m_BuildReserve;
	public static byte BuildReserve
	{
		get
		{
			return m_BuildReserve;
		}
	}

	SimUI	m_SimUI;

	GameObject	m_Window;

	void Awake()
	{
		ClearTaskAll();
	}

	void Start()
	{
		m_SimUI = GameObject.Find("SimUI").GetComponent<SimUI>();
	}

	void Update()
	{
		// 建築残り時間を更新
		if(m_TaskBuild != null && m_TaskBuildTimeText != null)
		{
			// Element i of m_TaskBuildTimeText belongs to task i, so the array must have been
			// sized by SetCityTask from this same task array.
			for(int i = 0; i < m_TaskBuild.Length; ++i)
			{
				m_TaskBuildTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond(ServerWebAccessMain.GetSecondsRemaining(m_TaskBuild[i].tm));
			}
		}
	}

	public void OnEnable()
	{
		// On the first enable, which Unity runs before Start, m_SimUI is still null and nothing is
		// built.
		if (m_SimUI == null)
		{
			return;
		}

		if (m_Window == null)
		{
			m_Window = UnityEngine.Object.Instantiate(ResourceManager.Load("Window/Window04")) as GameObject;
			m_Window.GetComponent<NinePartsWindow>().m_WindowSize = new Vector2(520, 576);
			m_Window.transform.parent = transform;
			m_Window.transform.localPosition = Vector3.zero;
		}

		m_ScrollList.ClearList(true);

		if(SceneManager.GetCurrentSceneName() == "City")
		{
			SetCityTask();
		}
	}

	void OnDisable()
	{
		m_TextManagerObject.DestroyTextArea();
	}

	public void SetCityTask()
	{
		m_OffsetRenderV = 0;

		m_TextManagerObject.ClearStringList();

		if (m_TaskBuild != null)
		{
			// One slot per build task, filled from the "Time" child of each row.
			m_TaskBuildTimeText = new SpriteText[m_TaskBuild.Length];
		}

		if (m_TaskDestroy != null)
		{
			m_TaskDestroyTimeText = new SpriteText[m_TaskDestroy.Length];
		}

		// Destroy tasks get a text array but no rows here.
		AddFacilityData(m_TaskBuild);

		AddLineSpace(32);

		// The time tab is shown only when build tasks exist; otherwise it is hidden and its toggle
		// is switched off.
		if (m_TaskBuild != null && m_TaskBuild.Length > 0)
		{
			m_TimeTab.SetActive(true);
		}
		else
		{
			m_TimeTab.SetActive(false);

			UIPanelTab panel_tab = m_TimeTab.GetComponent<UIPanelTab>();

			if (panel_tab.Value)
			{
				panel_tab.Value = false;
			}
		}

		m_TextManagerObject.RenderString();

	}

	public void ClearTaskBuild()
	{
		m_TaskBuild = null;

		m_TaskBuildTimeText  = null;
		m_TaskDestroyTimeText= null;

		m_ScrollList.ClearList(true);
	}

	public void ClearTaskDestroy()
	{
		m_TaskDestroy = null;

		m_TaskBuildTimeText   = null;
		m_TaskDestroyTimeText = null;

		m_ScrollList.ClearList(true);
	}

	public void ClearTaskAll()
	{
		m_TaskBuild   = null;
		m_TaskDestroy = null;

		m_TaskBuildTimeText   = null;
		m_TaskDestroyTimeText = null;

		m_ScrollList.ClearList(true);
	}

	public void AddFacilityData(SIM_CityTaskBuild[] task_build)
	{
		// The counters reset even when there are no tasks.
		m_BuildNow    = 0;
		m_BuildReserve= 0;

		if (task_build == null || task_build.Length == 0)
		{
			return;
		}

		AddTitle(MLTable.GetString(855), 0); // 建設中施設
		bool earned = false;
		bool reserve= false;

		for(int i = 0; i < task_build.Length; ++i)
		{
			SIM_CityTaskBuild in_progress_list = task_build[i];

			// Each header appears once, before the first task of its kind, e.g. exec, exec,
			// reserve gives a header, two rows, a gap, a header and one row.
			if (in_progress_list.is_exec != 0 && earned == false) 
			{
				AddTitle(MLTable.GetString(1912), 16);
				earned = true;
			}

			if (in_progress_list.is_exec == 0 && reserve == false) 
			{
				AddLineSpace(16);
				AddTitle(MLTable.GetString(1913), 16);
				reserve = true;
			}

			// buildのprefabをインスタンス化
			GameObject build_prefab = UnityEngine.Object.Instantiate(m_BuildPrefab) as GameObject; 
			UIInfoTimeBuildListItemContainer item_container  = build_prefab.GetComponent<UIInfoTimeBuildListItemContainer>();

			CityTileDataBase.Type    type  = AppGlobal.GetCityTileType(in_progress_list.tile);

			// Rows record AppGlobal.fieldID, the current field, for their cancel request.
			item_container.SetParameter(type, AppGlobal.fieldID, in_progress_list.id);

			foreach (Transform item in build_prefab.transform)
			{
				switch (item.gameObject.name)
				{
				case "Lv":
					// 細分化ブロックは移転していますと表示する
					string lv;

					// A nonzero is_leave shows string 1654 instead of the level.
					if (type.is_leave != 0)
					{
						lv = MLTable.GetString(1654);
					}
					else
					{
						lv = MLTable.GetString(1239).Replace("[Lv_01]", in_progress_list.lev.ToString());
					}
					item.gameObject.GetComponent<SpriteText>().Text = "(" + lv + ")";
					break;

				case "Time":
					// タイマー更新処理あり
					m_TaskBuildTimeText[i] = item.gameObject.GetComponent<SpriteText>();
					m_TaskBuildTimeText[i].Text = ServerWebAccessMain.GetStringFromSecond(ServerWebAccessMain.GetSecondsRemaining(in_progress_list.tm));
					break;

				case "CancelButton":
					// A task whose cancel is 0 gets a disabled cancel button.
					if (in_progress_list.cancel == 0)
					{
						item.gameObject.GetComponent<UIButton>().SetControlState(UIButton.CONTROL_STATE.DISABLED);
					}
					break;

				case "Name":
					SimpleSpriteSystemFontUV text = item.gameObject.GetComponent<SimpleSpriteSystemFontUV>();

					// Each name sits 25 below the previous one in the shared text texture, e.g.
					// the third row at 50.
					text.Set(type.name, m_OffsetRenderV);

					m_OffsetRenderV += 25;

					m_TextManagerObject.AddText(text);
					break;
				}
			}

			m_ScrollList.AddItem(build_prefab);

			if (in_progress_list.is_exec != 0)
			{
				m_BuildNow++;
			}
			else
			{
				m_BuildReserve++;
			}
		}

		AddLineSpace(16);

		GameObject itemobj = UnityEngine.Object.Instantiate(m_CompBuildButtonPrefab) as GameObject;
		// The button's click goes to this panel, whose PushCompBuildButton opens the confirmation.
		itemobj.GetComponentInChildren<UIButton>().scriptWithMethodToInvoke = this;
		m_ScrollList.AddItem(itemobj);

		// The next AddTitle will first insert a 16-unit spacer.
		m_LineHeight        = 16;
	}

	public static int GetTaskBuildNumber(int grid_x, int grid_z)
	{
		// Counts every task on the cell, whether executing or reserved.
		int num = 0;

		if (m_TaskBuild != null)
		{
			foreach(SIM_CityTaskBuild item in m_TaskBuild)
			{
				if(item.tx == grid_x)
				{
					if(item.ty == grid_z)
					{
						num++;
					}
				}
			}
		}

		return num;
	}

	public static int GetTaskBuildExecNumber(int grid_x, int grid_z)
	{
		int num = 0;

		if (m_TaskBuild != null)
		{
			foreach(SIM_CityTaskBuild item in m_TaskBuild)
			{
				if(item.is_exec == 0)
				{
					continue;
				}

				if(item.tx == grid_x)
				{
					if(item.ty == grid_z)
					{
						num++;
					}
				}
			}
		}

		return num;
	}

	/// <summary>
	/// Counts every task with this tile id; unlike the grid overload, is_exec is not checked.
	/// </summary>
	public static int GetTaskBuildExecNumber(int tile_id)
	{
		int num = 0;

		if (m_TaskBuild != null)
		{
			foreach(SIM_CityTaskBuild item in m_TaskBuild)
			{
				if(item.tile == tile_id)
				{
					num++;
				}
			}
		}

		return num;
	}

	/// <summary>
	/// Returns the first destroy task on the cell, or null if there is none.
	/// </summary>
	public static SIM_CityTaskDestroy GetDestroyTask(int grid_x, int grid_z)
	{
		if(m_TaskDestroy != null)
		{
			foreach(SIM_CityTaskDestroy item in m_TaskDestroy)
			{
				if(item.tx == grid_x)
				{
					if(item.ty == grid_z)
					{
						return item;
					}
				}
			}
		}

		return null;
	}

	void PushCompBuildButton()
	{
		// The message shows the price of an immediate finish.
		string message = MLTable.GetString(34).Replace("[VALUE_01]", AppGlobal.ItemPrice.build_finish_immediate.ToString() );
		m_SimUI.m_SimWindow.Open(message, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL, false);
		m_SimUI.m_SimWindow.SetOkButtonMethodToInvoke(this, "PushCompBuildOkButton");
		m_SimUI.m_SimWindow.SetCancelButtonMethodToInvoke(this, "PushCompBuildCancelButton");
	}

	void PushCompBuildOkButton()
	{
		// サーバアクセス
		SimIndicator.Start(true);
		ServerWebAccessMain.Wakeup();
		ServerWebRequest req = SimCityBuildImmediate.callDelegate(true, BuildImmediate_dlgt,AppGlobal.fieldID);
		ServerWebAccessMain.Request(req) ;
	}

	CIResponse BuildImmediate_dlgt(ServerWebRequest req)
	{
		SimCityBuildImmediate.Response res = new SimCityBuildImmediate.Response();
		res.Parse(req.stReturn);

		if(res.res_code != 0)
		{
			// エラー
			City city = GameObject.Find("City").GetComponentInChildren<City> ();
			city.DisplayErrorDialog (res, false, City.EXEC_MODE.GOTO_HOME);
		}

		// The window is closed after the reply, whatever the result.
		m_SimUI.m_SimWindow.Close();

		return res;
	}
	void PushCompBuildCancelButton()
	{
		m_SimUI.m_SimWindow.Close();
	}
}
