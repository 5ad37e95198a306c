/*
 * Drives the simulation scene's HUD. Awake caches the input manager and the four edge menus and
 * records each menu's starting local z, which MoveOutside and MoveInside use to push menus to z
 * -8000 and restore them. Start places the menus at the screen edges, starts an additive "Quest"
 * level load and spawns a shop button. Each frame it counts down two separate input-block timers
 * (system and user), each shown by scaling a background button, and refreshes the clock text once
 * per second; LateUpdate locks UI input while a server request is in flight. SetQuestData must run
 * as a coroutine after Start, because it waits on the load that Start begins.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// SimulationScene用UI管理

public class SimUI : MonoBehaviour
{
	// 指定メニューの方向
	public enum MENU_DIRECTION : byte
	{
		MD_UP = 0,	// 上
		MD_DOWN,	// 下
		MD_LEFT,	// 左
		MD_RIGHT,	// 右
		/// <summary>
		/// MD_MAX is the count of directions: it sizes m_DefaultZ and bounds the Awake loop, so
		/// m_Menu must hold at least four menus in this order.
		/// </summary>
		MD_MAX,		// 上限
	}

	/// <summary>
	/// Start sets its orthographicSize, and CheckGuiHit casts rays from it.
	/// </summary>
	public Camera m_Camera = null;
	public SimWindow m_SimWindow = null;
	/// <summary>
	/// Indexed by MENU_DIRECTION. Element 0 must carry UIMenuU, element 1 UICommon and element 3
	/// UIMenuR, because those components are fetched by index.
	/// </summary>
	public GameObject[] m_Menu = null;
	public GameObject m_MenuButton = null;
	public UINews m_News = null;	// ニュース
	public UIInfoMovePointProxy m_Bookmark = null;	// しおり
	public GameObject[] m_AlwaysDisplayMenuDownObject = null;
	/// <summary>
	/// These are the system and user input blockers. Each is scaled to one while its timer runs and
	/// to zero otherwise.
	/// </summary>
	public UIButton m_BgButtonObject = null;
	public UIButton m_BgButtonObjectUser = null;
	public SpriteText m_TimeObject = null;

	private GameObject	m_ShopButton = null;

	// UI関係
	private UIManager m_UIManager = null;
	public UIManager UIManager { get { return m_UIManager; } }
	/// <summary>
	/// Records whether this object currently holds a LockInput, so LockInput and UnlockInput calls
	/// stay paired.
	/// </summary>
	private bool m_UIBlockInput = false;
	private bool m_UIBlockInputValid = true;	// 入力ブロック有効
	public bool UIBlockInputValid { get { return m_UIBlockInputValid; } set { m_UIBlockInputValid = value; } }
	private UIMenuU m_MenuU = null;
	private UICommon m_UICommon = null;
	public UICommon Common { get { return m_UICommon; } }
	private CityFacility m_CityFacilityProc = null;
	private AsyncOperation m_AsyncOparationQuest = null;
	/// <summary>
	/// Static, so it is shared by every instance. LateUpdate clears it every frame, so a true value
	/// set with SetControlled lasts only until the end of that frame.
	/// </summary>
	static private bool m_IsControlled = false;
	/// <summary>
	/// Set true in ControlBackStart. Nothing in this class clears it.
	/// </summary>
	static private bool m_IsBackControlEnable = false;	// 戻るボタンによる操作が可能か
	static public bool IsBackControlEnable { get { return m_IsBackControlEnable; } }

	// サポート中アイコン
	private GameObject m_SupportIconObject;

	/// <summary>
	/// Accumulates frame time for the once-per-second clock refresh.
	/// </summary>
	private float m_TimeSum;

	// 無効操作関係
	public void SetInvalidInputSecond(float second, bool sys = false, float z = -1.5f)
	{
		// Starts or cancels one of two independent block timers. When sys is true it uses the
		// system timer and m_BgButtonObject; otherwise it uses the user timer and
		// m_BgButtonObjectUser. In both cases the elapsed counter restarts at zero.
		UIButton target;
		if (sys)
		{
			m_InvalidInputSecond = second;
			m_InvalidInputPastSecond = 0.0f;
			target = m_BgButtonObject;
		}
		else
		{
			m_InvalidInputSecondUser = second;
			m_InvalidInputPastSecondUser = 0.0f;
			target = m_BgButtonObjectUser;
		}
		
		// Any nonzero duration shows the blocker at full scale and places it at world depth z
		// (default -1.5). Zero hides it by scaling it to zero, which is how UpdateInvalidInput
		// ends a block.
		if (second != 0.0f)
		{
			target.transform.localScale = Vector3.one;
			Vector3 position = new Vector3(target.transform.position.x, target.transform.position.y, z);
			target.transform.position = position;
		}
		else
		{
			target.transform.localScale = Vector3.zero;
		}
	}
	public void SetInvalidInputSecondAll(float second, bool sys = false)
	{
		// Same as SetInvalidInputSecond but at a fixed depth of -9.9 instead of -1.5.
		// BlockUIManager uses it after each unlock.
		SetInvalidInputSecond(second, sys, -9.9f);
	}
	/// <summary>
	/// For each timer, the remaining seconds and the elapsed seconds. UpdateInvalidInput moves
	/// whole elapsed seconds out of both values.
	/// </summary>
	private float	m_InvalidInputSecond = 0.0f;
	private float	m_InvalidInputPastSecond = 0.0f;
	private float	m_InvalidInputSecondUser = 0.0f;
	private float	m_InvalidInputPastSecondUser = 0.0f;

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// 入力マネージャを取得
		m_UIManager = FindObjectOfType(typeof(UIManager)) as UIManager;
		m_UIBlockInput = false;
		m_UIBlockInputValid = true;
		// The "as" casts leave these fields null if the component is missing, and later calls then
		// fail.
		m_MenuU = m_Menu[0].GetComponent(typeof(UIMenuU)) as UIMenuU;
		m_UICommon = m_Menu[1].GetComponent(typeof(UICommon)) as UICommon;

		// Must run before the tutorial king mode MoveOutside call, so that MoveInside restores the
		// authored z rather than -8000.
		for (int i = 0; i < (byte)MENU_DIRECTION.MD_MAX; ++i)
		{
			m_DefaultZ[i] = m_Menu[i].transform.localPosition.z;
		}
		if (AppGlobal.m_is_tutrial_king_mode)
		{
			MENU_DIRECTION[] setmd = {
				MENU_DIRECTION.MD_UP,
				MENU_DIRECTION.MD_DOWN,
				MENU_DIRECTION.MD_LEFT,
				MENU_DIRECTION.MD_RIGHT
			};
			MoveOutside(setmd);
		}

		m_TimeSum = 0.0f;
	}

	float[] m_DefaultZ = new float[(byte)MENU_DIRECTION.MD_MAX];
	/// <summary>
	/// 320 is only a starting value. Start replaces it with
	/// AppGlobal.GetStandardOrthographicSize().
	/// </summary>
	private float m_BasisPositionY = 320.0f;
	void Start()
	{
		SceneManager.AppendSceneRoot(this.gameObject);
		
		// 入力を一定時間ブロック
		SetInvalidInputSecond(0.4f, true);

		m_CityFacilityProc = FindObjectOfType(typeof(CityFacility)) as CityFacility;

		// The camera gets the same size, so y = ±size puts the top and bottom menus on the screen
		// edges.
		m_BasisPositionY = AppGlobal.GetStandardOrthographicSize();
		m_Camera.orthographicSize = m_BasisPositionY;
		Vector3 pos = m_Menu[(byte)MENU_DIRECTION.MD_UP].transform.position;
		pos.y = m_BasisPositionY;
		m_Menu[(byte)MENU_DIRECTION.MD_UP].transform.position = pos;
		pos = m_Menu[(byte)MENU_DIRECTION.MD_DOWN].transform.position;
		pos.y = -m_BasisPositionY;
		m_Menu[(byte)MENU_DIRECTION.MD_DOWN].transform.position = pos;
		// The side menus, the side panel and the clock's parent go to ±basisPositionX. With size
		// 320, a 16:9 screen (1.78, clamped to 16/9) gives about 568.9; a 4:3 screen (1.33, raised
		// to 1.5) gives 480.
		float aspect = AppGlobal.GetScreenWidth() / AppGlobal.GetScreenHeight();
		float basisPositionX = m_BasisPositionY * Mathf.Clamp(aspect, 1.5f, 16.0f / 9.0f);
		m_SidePanelScript = FindObjectOfType(typeof(SidePanelScript)) as SidePanelScript;
		if (m_SidePanelScript)
		{
			m_SidePanelScript.SetX(basisPositionX);
		}
		pos = m_Menu[(byte)MENU_DIRECTION.MD_RIGHT].transform.position;
		m_Menu[(byte)MENU_DIRECTION.MD_RIGHT].transform.position = new Vector3(basisPositionX, pos.y, pos.z);
		pos = m_Menu[(byte)MENU_DIRECTION.MD_LEFT].transform.position;
		m_Menu[(byte)MENU_DIRECTION.MD_LEFT].transform.position = new Vector3(-basisPositionX, pos.y, pos.z);
		pos = m_TimeObject.transform.parent.position;
		m_TimeObject.transform.parent.position = new Vector3(basisPositionX, pos.y, pos.z);

		// No Quest load starts in FieldMapDetail, so m_AsyncOparationQuest stays null and
		// SetQuestData's first yield only waits one frame.
		if (SceneManager.GetCurrentSceneName() == "FieldMapDetail")
		{
		}
		else
		{
			m_AsyncOparationQuest = Application.LoadLevelAdditiveAsync("Quest");
		}

		// Parented to the clock's parent, so it follows the clock to the right edge. Its press is
		// routed by name to UICommon.PushShopButton, and SetTutorialArrow mode 7 can attach the
		// arrow to it.
		m_ShopButton = Instantiate( ResourceManager.Load("SIM/UI/ShopButton")) as GameObject;
		m_ShopButton.transform.parent = m_TimeObject.transform.parent;
		m_ShopButton.transform.localPosition = new Vector3(0.0f, 0.0f, -0.1f);
		UIButton button = m_ShopButton.GetComponent<UIButton>();
		button.scriptWithMethodToInvoke = m_UICommon;
		button.methodToInvoke = "PushShopButton";
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		// 無効入力時間更新
		UpdateInvalidInput(ref m_InvalidInputSecond, ref m_InvalidInputPastSecond);
		// Passes sys=false so that, when it expires, the user blocker is hidden rather than the
		// system one.
		UpdateInvalidInput(ref m_InvalidInputSecondUser, ref m_InvalidInputPastSecondUser, false);
		m_News.MoveNews();

		m_TimeSum += Time.deltaTime;
		if (m_TimeSum >= 1.0f)
		{
			// Subtracting 1 instead of zeroing keeps the leftover time, so refreshes stay on a
			// one-second cadence.
			m_TimeSum -= 1.0f;
			m_TimeObject.Text = BundleInfo.GetKCTime();
		}
	}

	/// <summary>
	/// Only whole seconds are moved, and the block ends once elapsed ≥ remaining. For 2.5 s: at
	/// elapsed 1.0, remaining becomes 1.5 and elapsed 0; at elapsed 1.0 again, remaining becomes
	/// 0.5; it ends when elapsed reaches 0.5, 2.5 s in total. A timer at 0 is ignored.
	/// </summary>
	private void UpdateInvalidInput(ref float second, ref float past_second, bool sys = true)
	{
		if (second > 0.0f)
		{
			past_second += Time.deltaTime;
			if (past_second >= 1.0f)
			{
				int delta_sec = (int)past_second;
				past_second -= (float)delta_sec;
				second -= (float)delta_sec;
			}
			// おわったら消す
			if (second <= past_second)
			{
				SetInvalidInputSecond(0.0f, sys);
			}
		}
	}

	void LateUpdate()
	{
		// Clears the per-frame controlled flag, then locks or unlocks input according to
		// ServerWebAccessMain.IsConnecting().
		SetControlled(false);
		// フォーカスの取得・解除
		BlockUIManager(ServerWebAccessMain.IsConnecting());
		m_News.LateUpdate();
	}

	void	OnDestroy()
	{
		m_News.OnDestroy();
		// Resets the side panel offset, since that panel outlives this object's lookup.
		if (m_SidePanelScript)
		{
			m_SidePanelScript.SetOffsetX(0.0f);
		}
	}

	/// <summary>
	/// コントロールブロック
	/// </summary>
	private void BlockUIManager(bool block = true)
	{
		// If blocking is disabled or there is no UIManager, nothing changes, including an existing
		// lock: that lock stays until blocking is enabled again and the connection ends.
		if (!m_UIBlockInputValid || m_UIManager == null) return;

		if (block == true)
		{
			if (m_UIBlockInput == false)
			{
				// 非同期通信におけるコントロールをブロックする
				m_UIManager.LockInput();
				m_UIBlockInput = true;
			}
		}
		else
		{
			if (m_UIBlockInput == true)
			{
				// 非同期通信におけるコントロールを有効にする
				m_UIManager.UnlockInput();
				m_UIBlockInput = false;
				// Every unlock is followed by a 0.2 s system block.
				SetInvalidInputSecondAll(0.2f, true);	// 0.2秒間は入力を無効にする
			}
		}
	}

	/// <summary>
	/// 各種情報群を登録する
	/// </summary>
	public IEnumerator SetQuestData( SIM_QuestData quest, SIM_SkitData skit )
	{
		// 非同期ロードの終了を待つ
		yield return m_AsyncOparationQuest;
		// Quest edit時は作られるのに少し時間がかかるので
		yield return null;

		// Runs after the additive Quest load plus one more frame. If "Quest Catalog" is not found,
		// nothing is wired.
		GameObject questCatalog = GameObject.Find("Quest Catalog");
		if (questCatalog != null)
		{
			QuestCatalogScript quest_catalog = questCatalog.GetComponent(typeof(QuestCatalogScript)) as QuestCatalogScript;
			quest_catalog.SetQuestData(quest);
			quest_catalog.SkitMain.SetSkitData(skit);
			MENU_DIRECTION[] md = {
				MENU_DIRECTION.MD_UP,	// 上
				MENU_DIRECTION.MD_DOWN,	// 下
				MENU_DIRECTION.MD_LEFT,	// 左
				MENU_DIRECTION.MD_RIGHT	// 右
			};
			// In tutorial king mode the skit hooks are left unset, so the menus moved out in Awake
			// stay out.
			if (AppGlobal.m_is_tutrial_king_mode) {
			} else {
				// Skits hide all four menus when they begin and restore the z values recorded in
				// Awake when they end.
				quest_catalog.SkitBeginAction = delegate()
				{
					MoveOutside(md);
				};
				quest_catalog.SkitEndAction = delegate()
				{
					MoveInside(md);
				};
			}
			// On the Map scene, only ReloadAction is set, and only if WorldControl exists; other
			// scenes use City's static handlers for open, close and reload.
			if (SceneManager.GetCurrentSceneName() == "Map")
			{
				// 世界チャットモードオンオフ
				GameObject world_go = GameObject.Find("WorldControl");
				if (world_go != null)
				{
					quest_catalog.ReloadAction = new Action(world_go.GetComponent<WorldCameraControl>().ReloadFields);
				}
			}
			else
			{
				quest_catalog.OpenWindowFunc = City.SetQuestMode;
				quest_catalog.CloseWindowAction = City.SetNormalMode;
				quest_catalog.ReloadAction = City.Reload;
			}
		}
	}

	public void		SetSupportData(SIM_SupportData support)
	{
		// サポートデータをサポートボタンにも送る
		SupportButtonScript sbs = m_News.m_Icons[(int)UINews.ICON.OPTION].gameObject.GetComponent(typeof(SupportButtonScript)) as SupportButtonScript;
		// If the OPTION news icon has no SupportButtonScript, the support data is dropped.
		if (sbs != null)
		{
			sbs.SetSupportData(support);
		}
	}

	static public bool IsControlled()
	{
		return m_IsControlled;
	}
	static public void SetControlled(bool sw = true)
	{
		m_IsControlled = sw;
	}

	// リストの表示の消去
	public void EraseDisplayedUI()
	{
		// 横リストを収める
		m_Menu[(int)MENU_DIRECTION.MD_RIGHT].GetComponent<UIMenuR>().DismissPanels();
	}

	// 配置物来訪機能のオンオフ
	public void ChangeMoveMode()
	{
		// Works only in normal city mode and when Start found a CityFacility. It hides the
		// facility level icons before toggling move mode, then blocks system input for 0.5 s.
		if (!m_UICommon.CityModeNormal()) return;	// 通常モード以外では動かさない

		// 施設の動く切り替え
		if (m_CityFacilityProc != null)
		{
			// 施設の番号を表示するフラグをFalse
			m_CityFacilityProc.SetDisplayFacilityLevelIcon(false);

			m_CityFacilityProc.gameObject.GetComponent<City>().ChangeMoveFacilityMode();

			SetInvalidInputSecond(0.5f, true);
		}
	}

	// 指定したメニューを外にやる
	public void MoveOutside(MENU_DIRECTION[] md)
	{
		// Keeps x and y and sets local z to -8000. Repeated calls are harmless, because MoveInside
		// restores from m_DefaultZ rather than from the position before the move.
		for (int i = 0; i < md.Length; ++i)
		{
			int midx = (byte)md[i];
			Vector3 menuScale = m_Menu[midx].transform.localPosition;
			menuScale.z = -8000.0f;
			m_Menu[midx].transform.localPosition = menuScale;
		}
	}

	// 指定したメニューを中に戻す
	public void MoveInside(MENU_DIRECTION[] md)
	{
		for (int i = 0; i < md.Length; ++i)
		{
			int midx = (byte)md[i];
			Vector3 menuScale = m_Menu[midx].transform.localPosition;
			// Restores the value recorded in Awake, so any z change made to a menu after Awake is
			// lost.
			menuScale.z = m_DefaultZ[(byte)md[i]];
			m_Menu[midx].transform.localPosition = menuScale;
		}
	}

	/// <summary>
	/// ニュースボタンと各アイコンの表示の切替
	/// </summary>
	public void SetHideNewsIcons(bool hide = true)
	{
		// ニュースボタンの表示も切り替える
		m_News.m_NewsIconsObject.transform.localScale = hide ? Vector3.zero : Vector3.one;
	}

	/// <summary>
	/// UI更新
	/// </summary>
	public void SetResourceData(SIM_ResourceData data)
	{
		// Null data is ignored. Otherwise the data is stored globally before the top menu and the
		// action counts read it.
		if(data == null) return;

		// データを保存して
		AppGlobal.resource = data;

		m_MenuU.SetResourceData(data);

		m_UICommon.SetActionCount(data.actplay_free, data.actplay_cp);
	}

	public void	AddCrystal(int add_crystal)
	{
		// Dereferences AppGlobal.resource, so SetResourceData must have stored a value first.
		AppGlobal.resource.crystal += add_crystal;
		m_MenuU.SetCrystalData(AppGlobal.resource.crystal);
	}

	/// <summary>
	/// 各種リストを更新
	/// </summary>
	public void SetNews(SIM_News news)
	{
		if(news == null) return;

		// 表示
		m_News.Set(news);
	}

	public void SetBookmark(SIM_Bookmark[] bookmark, Action<int> ondelete)
	{
		// 表示
		if(bookmark == null) return;
		m_Bookmark.SetBookmark(bookmark, ondelete);
	}

	public void ControlBackStart()
	{
		// Marks back-button control as enabled and collapses the right menu's panels, as
		// EraseDisplayedUI does.
		m_IsBackControlEnable = true;
		m_Menu[(int)MENU_DIRECTION.MD_RIGHT].GetComponent<UIMenuR>().DismissPanels();
	}

	public bool CheckGuiHit(Vector3 screen_pos)
	{
		Ray ray = m_Camera.ScreenPointToRay(screen_pos);
		// Hits only colliders on layer 13 (mask 1 << 13 = 8192), at unlimited distance.
		return Physics.Raycast(ray, float.PositiveInfinity, 1 << 13);
	}

	/// <summary>
	/// Found in Start; it may be null, so every use checks it first.
	/// </summary>
	SidePanelScript m_SidePanelScript = null;

	public void SetTutorialArrow(GameObject tutorial_arrow, int mode, int val)
	{
		// Modes 3 and 8 point at the contents button and mode 4 at the character button. Mode 6
		// points at the guild news icon, but only if that icon is active. Mode 7 depends on val.
		// Any other mode leaves the arrow untouched.
		switch (mode)
		{
		case 3:
		case 8:
			// コンテンツ押したときはここにしかないんだよね。他の押したときもここだけど、はずれて表示するし、番号で来たときに、
			tutorial_arrow.transform.parent = GetComponentInChildren<UICommonMainIcon>().m_Button[(int)UICommonMainIcon.BUTTON.CONTENTS].transform;
			tutorial_arrow.transform.localPosition = new Vector3(0.0f, 100.0f, -0.1f);
			tutorial_arrow.SetActive(true);
			break;
		case 4:
			// 序盤キャラ押したときはここにしかないんだよね。他の押したときもここだけど、はずれて表示するし、番号で来たときに、
			tutorial_arrow.transform.parent = GetComponentInChildren<UICommonMainIcon>().m_Button[(int)UICommonMainIcon.BUTTON.CHARACTER].transform;
			tutorial_arrow.transform.localPosition = new Vector3(0.0f, 100.0f, -0.1f);
			tutorial_arrow.SetActive(true);
			break;
		case 6:	// News0
			if ( !m_News.m_Icons[(int)UINews.ICON.GUILD].gameObject.activeInHierarchy)
			{
				return;
			}
			tutorial_arrow.transform.parent = m_News.m_Icons[(int)UINews.ICON.GUILD].transform;
			tutorial_arrow.transform.localPosition = new Vector3(0.0f, 24.0f, -5.1f);
			tutorial_arrow.SetActive(true);
			break;
		case 7:	// パーティ編成画面のショップボタン
			// At 12019 or above, the arrow goes on the shop button, flipped vertically by the -1 y
			// scale. Below that, it goes on the party button.
			if (val >= 12019)
			{
				tutorial_arrow.transform.parent = m_ShopButton.transform;
				tutorial_arrow.transform.localPosition = new Vector3(-120.0f, -48.0f, -0.1f);
				tutorial_arrow.transform.localScale = new Vector3(1.0f, -1.0f, 1.0f);
				tutorial_arrow.SetActive(true);
			}
			else
			{
				tutorial_arrow.transform.parent = GetComponentInChildren<UICommonMainIcon>().m_Button[(int)UICommonMainIcon.BUTTON.PARTY].transform;
				tutorial_arrow.transform.localPosition = new Vector3(0.0f, 100.0f, -0.1f);
				tutorial_arrow.SetActive(true);
			}
			break;
		}
	}
}
