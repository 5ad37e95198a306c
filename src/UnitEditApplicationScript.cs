/*
 * Drives the unit-edit scene through a single live instance. Awake stores itself in s_Instance and
 * copies the march, trial, raid and debris-raid hand-off data from AppGlobal. Start then waits for
 * a finished prefetch or issues a MonsterView request, and setup fills m_DataBase and builds the
 * first layout. Each screen is a layout prefab picked from r_LayoutName and swapped by
 * CreateLayoutObject behind a black fade, with a counted loading indicator that locks UI input
 * while any load is pending. Static wrappers forward to private methods: the UpdateDataBase_
 * family applies a change to m_DataBase and then pushes the data into the current layout, which
 * also re-evaluates tutorial arrows. Windows open into three slots (m_FrontWindow,
 * m_OkCancelWindow, m_OkWindow), and a request for an occupied slot is dropped, except through
 * WaitOpenOkWindow, which polls until the OK slot is free.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UnitEditApplicationScript : MonoBehaviour
{
	// スタティック
	private static UnitEditApplicationScript s_Instance = null;
	// チュートリアルモード(TutorialInfo.Mode).
	public static class TUTORIAL
	{
		/// <summary>
		/// Holds the same value as the literal 8 that updateTutorial, updateMenuButtonTutorialArrow
		/// and updateSynthesisButtonTutorialArrow compare against TutorialInfo.Mode; those methods
		/// use the literal, so editing this constant alone changes none of them.
		/// </summary>
		public const int SYNTH = 8;
	}
	/// <summary>
	/// CreateLayoutObject indexes this array by the integer value of the UnitLayout it is given, so
	/// the enum's order must line up with these entries. For example, a layout whose value is 1
	/// loads "SIM/UnitEdit/Prefabs/UnitEditLayoutViewCUPrefab", and a value of 6 or more throws
	/// IndexOutOfRangeException.
	/// </summary>
	private static readonly string[] r_LayoutName = { "CC", "CU", "UU", "SU", "SL", "MA" };

	// インスペクタで管理するプロパティ
	public UnitEditDataBaseScript m_DataBase;
	public GameObject m_CommanderCardPrefab;
	public GameObject m_MonsterCardPrefab;
	public GameObject m_CommanderCardSpritePrefab;
	public GameObject m_MonsterCardSpritePrefab;
	public GameObject m_CpPurchaseFlowPrefab;
	public GameObject m_InformationBarPrefab;
	public Camera m_Camera2D;					// カメラ(2D)
	public Camera m_Camera3D;					// カメラ(3D)
	public int m_DragDropModeChangeCount;		//ドラッグドロップのためのモード切り替え間隔
	//
	public bool m_NetworkMode = true;			// ネットワークを使用するか
	/// <summary>
	/// Awake overwrites this field and m_NetworkMode, so the Inspector values never reach Start,
	/// whose debug-connect branch needs both to be true.
	/// </summary>
	public bool m_DebugConnect = false;			// サーバー情報を読むかどうか
	private string m_BackSceneName = string.Empty;
	private UnitEditCommonDefine.UnitLayout m_UnitLayout = UnitEditCommonDefine.UnitLayout.CardsFile_Units;
	/// <summary>
	/// Records the last edit-type layout (CardsFile, CardsFile_Units or Units_Units) that was
	/// active when another layout was requested. returnUnitLayout rebuilds this layout, and
	/// CreateLayoutObject compares it with m_UnitLayout to decide whether m_DataBase.Reset runs.
	/// </summary>
	private UnitEditCommonDefine.UnitLayout m_BackupUnitLayout = UnitEditCommonDefine.UnitLayout.CardsFile_Units;
	/// <summary>
	/// Starts true and is cleared by Update once the screen is idle; nothing in this class sets it
	/// back to true.
	/// </summary>
	private bool m_ReloadEnable = true;
	private AppGlobal.ArenaTransition m_Mode;
	//
	private int m_ToFieldId = 0;								// 出発リスト先の砦ID
	/// <summary>
	/// A value above zero makes isAttack and openTownUnitSelector check sorties against field 0
	/// instead of m_ToFieldId; GetAreaId returns it unchanged.
	/// </summary>
	private int m_Type = 0;										// 出発リスト先の戦闘リストID
	/// <summary>
	/// Copied into m_FieldId by setup whenever the town is initialised; it comes from the march
	/// info's from_field_id, or from AppGlobal.fieldID when there is no march info.
	/// </summary>
	private int m_RequestFieldId;
	/// <summary>
	/// Awake clamps this to 0 when the march info carries a negative unit index.
	/// </summary>
	private int m_RequestUnitIndex;
	//
	private SIM_ArenaExamList m_ExamList = null;
	private long m_ExamId;
	private SIM_ArenaRaidList m_RaidList = null;
	private long m_RaidId;
	private SIM_ArenaDebrisRaidList m_DebrisRaidList = null;
	private long m_DebrisRaidId;
	//
	private int m_FromFieldId;									// 部隊部屋に返すための情報
	private int m_UnitIndex;									// 部隊部屋に返すための情報
	/// <summary>
	/// Current town for the edit screens. setup, ChangeTown and ChangeTownUnit change it;
	/// openMonsterCardWindow uses it as a fallback field and openTownUnitSelector passes it as the
	/// starting field.
	/// </summary>
	private int m_FieldId;										// リロードに使用する情報
	/// <summary>
	/// Nesting depth of startIndicatorView and stopIndicatorView calls; the indicator and the UI
	/// input lock stay on while it is above zero.
	/// </summary>
	private int m_IndicatorViewCount;
	/// <summary>
	/// Each refresh path looks up UnitEditLayoutBase on this object, and CreateLayoutObject calls
	/// Release on that component and destroys the object before loading the next layout.
	/// </summary>
	private GameObject m_LauoutGameObject = null;				//部隊編成シーンで表示するプレハブを入れておく
	//
	private GameObject m_MenuButtonTutorialArrow = null;		//編成開始ボタン用チュートリアル矢印
	private GameObject m_SynthesisButtonTutorialArrow = null;	//合成開始ボタン用チュートリアル矢印
	/// <summary>
	/// Created in Awake and shown at once; setup hides it after the first layout is built. Update
	/// treats an active mask as a busy screen.
	/// </summary>
	private GameObject m_TouchMask;
	// 各レイアウト用の矢印リスト
	private Dictionary<UnitEditCommonDefine.ArrowLayer, List<GameObject> > m_TutorialArrowListDictionary = new Dictionary<UnitEditCommonDefine.ArrowLayer, List<GameObject> >();
	//
	private bool m_DisplayParameter = false;			// パラメータを表示しているかどうか
	/// <summary>
	/// Written through the static DragMode setter; while it is true, Update leaves m_ReloadEnable
	/// set.
	/// </summary>
	private bool m_DragMode = false;					//ドラッグ中かどうか
	//
	private UnitEditCommonDefine.LayoutType m_LayoutType = UnitEditCommonDefine.LayoutType.None;
	private UnityEngine.Object m_CardLevelUpResource;				// カードレベルアップ用のエフェクト
	private UnityEngine.Object m_CardStateResource;					// カードステータスアップ用のエフェクト
	/// <summary>
	/// Shared by the layout, skill-layout, town, town-unit and sort selectors, both card windows
	/// and the CP purchase flow. Each opener returns without doing anything while this refers to an
	/// object that has not been destroyed.
	/// </summary>
	private GameObject m_FrontWindow = null;
	/// <summary>
	/// This slot and m_OkWindow are separate from m_FrontWindow, so an OK window, an OK/Cancel
	/// window and a front window can all be shown at once. Each slot holds one window at a time.
	/// </summary>
	private GameObject m_OkCancelWindow = null;
	private GameObject m_OkWindow = null;
	/// <summary>
	/// Created on the first message and reused for every later one.
	/// </summary>
	private InformationBarScript m_InformationBar = null;

	// デバッグ用ツール
	private GameObject m_DeveloperGameObject = null;

	// プロパティ
	public static UnitEditDataBaseScript DataBase
	{
		// Every static member reads or writes through s_Instance, which Awake assigns. Calling any
		// of them before this component has awakened throws NullReferenceException. Getters return
		// the field's current value at the time of the call.
		get
		{
			return s_Instance.m_DataBase;
		}
	}

	public static GameObject CommanderCardPrefab
	{
		get
		{
			return s_Instance.m_CommanderCardPrefab;
		}
	}

	public static GameObject MonsterCardPrefab
	{
		get
		{
			return s_Instance.m_MonsterCardPrefab;
		}
	}

	public static GameObject CommanderCardSpritePrefab
	{
		get
		{
			return s_Instance.m_CommanderCardSpritePrefab;
		}
	}

	public static GameObject MonsterCardSpritePrefab
	{
		get
		{
			return s_Instance.m_MonsterCardSpritePrefab;
		}
	}

	public static UnityEngine.Object CardLevelUpResource
	{
		get
		{
			return s_Instance.m_CardLevelUpResource;
		}
	}

	public static UnityEngine.Object CardStateResource
	{
		get
		{
			return s_Instance.m_CardStateResource;
		}
	}

	//カメラ(2D)
	public static UnityEngine.Camera Camera2D {
		get {
			return s_Instance.m_Camera2D;
		}
	}
	
	//カメラ(3D)
	public static UnityEngine.Camera Camera3D {
		get {
			return s_Instance.m_Camera3D;
		}
	}

	public static int DragDropModeChangeCount
	{
		get {
			return s_Instance.m_DragDropModeChangeCount;
		}
	}

	/// <summary>
	/// Write-only. Set this and UnitIndex before calling Attack or the Is* checks, otherwise
	/// m_FromFieldId keeps its default of 0.
	/// </summary>
	public static int FromFieldId {
		set {
			s_Instance.m_FromFieldId = value;
		}
	}

	public static int ToFieldId {
		get {
			return s_Instance.m_ToFieldId;
		}
	}

	public static int UnitIndex {
		get {
			return s_Instance.m_UnitIndex;
		}
		set {
			s_Instance.m_UnitIndex = value;
		}
	}

	public static int FieldId {
		get {
			return s_Instance.m_FieldId;
		}
	}
	
	public int GetToFieldId()
	{
		return m_ToFieldId;
	}
	
	/// <summary>
	/// Returns m_Type, the list ID taken from the march info in Awake, not a separately stored
	/// area.
	/// </summary>
	public int GetAreaId()
	{
		return m_Type;
	}

	public static SIM_ArenaExamList ExamList
	{
		get
		{
			return s_Instance.m_ExamList;
		}
	}

	public static long ExamId
	{
		get
		{
			return s_Instance.m_ExamId;
		}
	}

	public static SIM_ArenaRaidList RaidList
	{
		get
		{
			return s_Instance.m_RaidList;
		}
	}

	public static long RaidId
	{
		get
		{
			return s_Instance.m_RaidId;
		}
	}

	public static SIM_ArenaDebrisRaidList DebrisRaidList
	{
		get
		{
			return s_Instance.m_DebrisRaidList;
		}
	}

	public static long DebrisRaidId
	{
		get
		{
			return s_Instance.m_DebrisRaidId;
		}
	}

	public static string BackSceneName
	{
		get
		{
			return s_Instance.m_BackSceneName;
		}
	}

	public static bool TouchMask
	{
		set
		{
			// Throws if set before Awake has created m_TouchMask. True blocks the screen, and
			// Update reads activeInHierarchy to tell whether the screen is busy.
			s_Instance.m_TouchMask.SetActive(value);
		}
	}

	public static bool DisplayParameter
	{
		get
		{
			return s_Instance.m_DisplayParameter;
		}
	}

	public static bool DragMode
	{
		set
		{
			s_Instance.m_DragMode = value;
		}
	}

	public static UnitEditCommonDefine.LayoutType LayoutType
	{
		get
		{
			return s_Instance.m_LayoutType;
		}
	}

	public static UnitEditCommonDefine.TutorialInfo TutorialInfo
	{
		get {
			// Read from m_DataBase on every access, so it reflects the most recently parsed
			// tutorial state.
			return s_Instance.m_DataBase.GetTutorialInfo();
		}
	}

	public UnitEditCommonDefine.UnitLayout GetUnitLayout()
	{
		return m_UnitLayout;
	}

	public static int RequestUnitIndex
	{
		get
		{
			return s_Instance.m_RequestUnitIndex;
		}
	}

	public static bool NetworkMode
	{
		get
		{
			return s_Instance.m_NetworkMode;
		}
	}

	public static AppGlobal.ArenaTransition Mode
	{
		get
		{
			return s_Instance.m_Mode;
		}
	}
	#region スタティックメソッド
	//-------------------------
	// アプリケーションパラメータ
	//-------------------------
	public static int GetMonsterDeleteGetCrystal()
	{
		// Forwarded to m_DataBase on every call; nothing is cached in this class.
		return s_Instance.m_DataBase.GetMonsterDeleteGetCrystal();
	}

	public static int GetStatusResetUseCp()
	{
		return s_Instance.m_DataBase.GetStatusResetUseCp();
	}

	public static UnitEditCommonDefine.MonsterCreateInfo GetMonsterCreateInfo(long monsterUniqId)
	{
		return s_Instance.m_DataBase.GetMonsterCreateInfo(monsterUniqId);
	}
	#endregion

	#region 情報更新用
	//-------------------------
	// データベースの更新
	//-------------------------
	public static void UpdateDataBase_MonsterCreate(Dictionary<string, object> dict)
	{
		// Each UpdateDataBase_ wrapper forwards to the private method of the same name below.
		// Those methods apply one server result or UI change to m_DataBase and then call
		// updateLayoutObject, so the visible layout and tutorial arrows match the new data.
		s_Instance.updateDataBase_MonsterCreate(dict);
	}

	public static void UpdateDataBase_MonsterCreateCancel(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_MonsterCreateCancel(dict);
	}

	public static void UpdateDataBase_MonsterDelete(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_MonsterDelete(dict);
	}

	public static void UpdateDataBase_MonsterStatusUp(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_MonsterStatusUp(dict);
	}

	public static void UpdateDataBase_MonsterStatusReset(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_MonsterStatusReset(dict);
	}

	public static void UpdateDataBase_SkillUpList(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_SkillUpList(dict);
	}

	public static void UpdateDataBase_AppendSkillUpList(UnitEditCommonDefine.UserData userData)
	{
		s_Instance.updateDataBase_AppendSkillUpList(userData);
	}

	public static void UpdateDataBase_DeleteSkillUpList(UnitEditCommonDefine.UserData userData)
	{
		s_Instance.updateDataBase_DeleteSkillUpList(userData);
	}

	public static void UpdateDataBase_SkillUpPresentList(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_SkillUpPresentList(dict);
	}

	public static void UpdateDataBase_AppendSkillUpPresentList(UnitEditCommonDefine.UserData userData)
	{
		s_Instance.updateDataBase_AppendSkillUpPresentList(userData);
	}

	public static void UpdateDataBase_DeleteSkillUpPresentList(UnitEditCommonDefine.UserData userData)
	{
		s_Instance.updateDataBase_DeleteSkillUpPresentList(userData);
	}

	public static void UpdateDataBase_SkillLearnList(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_SkillLearnList(dict);
	}

	public static void UpdateDataBase_AppendSkillLearnList(UnitEditCommonDefine.UserData userData)
	{
		s_Instance.updateDataBase_AppendSkillLearnList(userData);
	}

	public static void UpdateDataBase_DeleteSkillLearnList(UnitEditCommonDefine.UserData userData)
	{
		s_Instance.updateDataBase_DeleteSkillLearnList(userData);
	}

	public static void UpdateDataBase_MonsterAwakeList(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_MonsterAwakeList(dict);
	}

	public static void UpdateDataBase_AppendMonsterAwakeList(UnitEditCommonDefine.UserData userData)
	{
		s_Instance.updateDataBase_AppendMonsterAwakeList(userData);
	}

	public static void UpdateDataBase_DeleteMonsterAwakeList(UnitEditCommonDefine.UserData userData)
	{
		s_Instance.updateDataBase_DeleteMonsterAwakeList(userData);
	}

	public static void UpdateDataBase_MonsterAwakePresentList(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_MonsterAwakePresentList(dict);
	}

	public static void UpdateDataBase_AppendMonsterAwakePresentList(UnitEditCommonDefine.UserData userData)
	{
		s_Instance.updateDataBase_AppendMonsterAwakePresentList(userData);
	}

	public static void UpdateDataBase_DeleteMonsterAwakePresentList(UnitEditCommonDefine.UserData userData)
	{
		s_Instance.updateDataBase_DeleteMonsterAwakePresentList(userData);
	}

	public static void UpdateDataBase_SkillUpExec(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_SkillUpExec(dict);
	}

	public static void UpdateDataBase_SkillUpPresentExec(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_SkillUpPresentExec(dict);
	}

	public static void UpdateDataBase_SkillLearnExec(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_SkillLearnExec(dict);
	}

	public static void UpdateDataBase_SkillDeleteExec(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_SkillDeleteExec(dict);
	}

	public static void UpdateDataBase_MonsterAwakeExec(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_MonsterAwakeExec(dict);
	}

	public static void UpdateDataBase_MonsterAwakePresentExec(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_MonsterAwakePresentExec(dict);
	}

	public static void UpdateDataBase_MonsterUnitSetClear(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_MonsterUnitSetClear(dict);
	}

	public static void UpdateDataBase_CommanderUnitSetClear(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_CommanderUnitSetClear(dict);
	}

	public static void UpdateDataBase_MonsterUnitAutoSet(Dictionary<string, object> dict)
	{
		s_Instance.updateDataBase_MonsterUnitAutoSet(dict);
	}
	
	public static void UpdateDataBase_ResetBaseMonster()
	{
		s_Instance.updateDataBase_ResetBaseMonster();
	}

	/// <summary>
	/// Despite the UpdateDataBase_ prefix, this only moves the current layout to a monster's page:
	/// m_DataBase is not modified and no refresh runs.
	/// </summary>
	public static void UpdateDataBase_SetMonsterPage(UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		s_Instance.updateDataBase_SetMonsterPage(uniqId);
	}

	/// <summary>
	/// updateAction is optional; when it is null, only the stored CP value changes.
	/// </summary>
	public static void UpdateDataBase_CpPurchase(int cp, Action<UnitEditDataBaseScript> updateAction)
	{
		s_Instance.updateDataBase_CpPurchase(cp, updateAction);
	}

	private void updateDataBase_MonsterCreate(Dictionary<string, object> dict)
	{
		// 作成処理
		m_DataBase.Parse_MonsterCreate(dict);
		// リストを更新する
		updateLayoutObject();
	}

	private void updateDataBase_MonsterCreateCancel(Dictionary<string, object> dict)
	{
		// 作成取消処理
		m_DataBase.Parse_MonsterCreateCancel(dict);
		// リストを更新する
		updateLayoutObject();
	}

	private void updateDataBase_MonsterDelete(Dictionary<string, object> dict)
	{
		m_DataBase.Parse_MonsterDelete(dict);

		// リストを更新する
		updateLayoutObject();

		// The three edit layouts are fully handled by updateLayoutObject above. The skill and
		// awake layouts also receive the database through Refresh, started as a coroutine by
		// refleshLayoutObject.
		switch (m_UnitLayout)
		{
		case UnitEditCommonDefine.UnitLayout.CardsFile:
		case UnitEditCommonDefine.UnitLayout.CardsFile_Units:
		case UnitEditCommonDefine.UnitLayout.Units_Units:
			break;
		case UnitEditCommonDefine.UnitLayout.SkillUp:
		case UnitEditCommonDefine.UnitLayout.SkillLearn:
		case UnitEditCommonDefine.UnitLayout.MonsterAwake:
			// レイアウト画面の方も
			refleshLayoutObject();
			break;
		}
	}

	private void updateDataBase_MonsterStatusUp(Dictionary<string, object> dict)
	{
		m_DataBase.Parse_MonsterStatusUp(dict);

		// リストを更新する
		updateLayoutObject();
	}

	private void updateDataBase_MonsterStatusReset(Dictionary<string, object> dict)
	{
		m_DataBase.Parse_MonsterStatusReset(dict);

		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_SkillUpList(Dictionary<string, object> dict)
	{
		// スキルアップ情報を更新する
		m_DataBase.Parse_SkillUpList(dict);
		// リストを更新する
		updateLayoutObject();
	}
	
	/// <summary>
	/// The Append and Delete variants take a UserData from a UI action instead of a server
	/// dictionary, and change the list through the Update_ methods of m_DataBase rather than
	/// Parse_.
	/// </summary>
	private void updateDataBase_AppendSkillUpList(UnitEditCommonDefine.UserData userData)
	{
		// スキルアップ情報を追加する
		m_DataBase.Update_AppendSkillUpList(userData);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_DeleteSkillUpList(UnitEditCommonDefine.UserData userData)
	{
		// スキルアップ情報を削除する
		m_DataBase.Update_DeleteSkillUpList(userData);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_SkillUpPresentList(Dictionary<string, object> dict)
	{
		// アイテムスキルアップ情報を更新する
		m_DataBase.Parse_SkillUpPresentList(dict);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_AppendSkillUpPresentList(UnitEditCommonDefine.UserData userData)
	{
		// アイテムスキルアップ情報を追加する
		m_DataBase.Update_AppendSkillUpPresentList(userData);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_DeleteSkillUpPresentList(UnitEditCommonDefine.UserData userData)
	{
		// アイテムスキルアップ情報を削除する
		m_DataBase.Update_DeleteSkillUpPresentList(userData);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_SkillLearnList(Dictionary<string, object> dict)
	{
		// スキル習得情報を更新する
		m_DataBase.Parse_SkillLearnList(dict);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_AppendSkillLearnList(UnitEditCommonDefine.UserData userData)
	{
		// スキル習得情報を追加する
		m_DataBase.Update_AppendSkillLearnList(userData);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_DeleteSkillLearnList(UnitEditCommonDefine.UserData userData)
	{
		// スキル習得情報を削除する
		m_DataBase.Update_DeleteSkillLearnList(userData);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_MonsterAwakeList(Dictionary<string, object> dict)
	{
		// モンスター覚醒情報を更新する
		m_DataBase.Parse_MonsterAwakeList(dict);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_AppendMonsterAwakeList(UnitEditCommonDefine.UserData userData)
	{
		// モンスター覚醒情報を追加する
		m_DataBase.Update_AppendMonsterAwakeList(userData);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_DeleteMonsterAwakeList(UnitEditCommonDefine.UserData userData)
	{
		// モンスター覚醒情報を削除する
		m_DataBase.Update_DeleteMonsterAwakeList(userData);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_MonsterAwakePresentList(Dictionary<string, object> dict)
	{
		// アイテムモンスター覚醒情報を更新する
		m_DataBase.Parse_MonsterAwakePresentList(dict);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_AppendMonsterAwakePresentList(UnitEditCommonDefine.UserData userData)
	{
		// アイテムモンスター覚醒情報を追加する
		m_DataBase.Update_AppendMonsterAwakePresentList(userData);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_DeleteMonsterAwakePresentList(UnitEditCommonDefine.UserData userData)
	{
		// アイテムモンスター覚醒情報を削除する
		m_DataBase.Update_DeleteMonsterAwakePresentList(userData);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_SkillUpExec(Dictionary<string, object> dict)
	{
		// スキルアップ処理
		m_DataBase.Parse_SkillUpExec(dict);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_SkillUpPresentExec(Dictionary<string, object> dict)
	{
		// スキルアップ処理
		m_DataBase.Parse_SkillUpPresentExec(dict);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_SkillLearnExec(Dictionary<string, object> dict)
	{
		// スキル習得処理
		m_DataBase.Parse_SkillLearnExec(dict);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_SkillDeleteExec(Dictionary<string, object> dict)
	{
		// スキル解除処理
		m_DataBase.Parse_SkillDeleteExec(dict);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_MonsterAwakeExec(Dictionary<string, object> dict)
	{
		// モンスター覚醒処理
		m_DataBase.Parse_MonsterAwakeExec(dict);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_MonsterAwakePresentExec(Dictionary<string, object> dict)
	{
		// アイテムモンスター覚醒処理
		m_DataBase.Parse_MonsterAwakePresentExec(dict);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_MonsterUnitSetClear(Dictionary<string, object> dict)
	{
		// モンスター外す処理
		m_DataBase.Parse_MonsterUnitSetClear(dict);
		// リストを更新する
		updateLayoutObject();
	}

	private void updateDataBase_CommanderUnitSetClear(Dictionary<string, object> dict)
	{
		// リーダー外す処理
		m_DataBase.Parse_CommanderUnitSetClear(dict);
		// リストを更新する
		updateLayoutObject();
	}

	private void updateDataBase_MonsterUnitAutoSet(Dictionary<string, object> dict)
	{
		// モンスター自動編成
		m_DataBase.Parse_MonsterUnitAutoSet(dict);
		// リストを更新する
		updateLayoutObject();
	}
	
	private void updateDataBase_ResetBaseMonster()
	{
		// 元のモンスター編成を復元する
		m_DataBase.ResetBaseMonster();
		// リストを更新する
		updateLayoutObject();
	}

	private void updateDataBase_SetMonsterPage(UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		setMonsterPage(uniqId);
	}

	/// <summary>
	/// Stores the new CP balance and then passes the database to the optional callback. Unlike the
	/// other updates, this does not call updateLayoutObject, so any visible change after a purchase
	/// is left to the callback.
	/// </summary>
	private void updateDataBase_CpPurchase(int cp, Action<UnitEditDataBaseScript> updateAction)
	{
		m_DataBase.SetUserCp(cp);
		if (updateAction != null)
		{
			updateAction(m_DataBase);
		}
	}
	#endregion

	#region インジケータビュー
	public static void StartIndicatorView()
	{
		s_Instance.startIndicatorView();
	}

	public static void StopIndicatorView(bool forceUnlock)
	{
		s_Instance.stopIndicatorView(forceUnlock);
	}

	/// <summary>
	/// Only the first of nested calls starts the indicator and locks input, and later calls just
	/// raise the count. For example, two calls leave the count at 2 with a single indicator shown.
	/// A negative count left by an extra stop is reset to 0 here before it is incremented.
	/// </summary>
	private void startIndicatorView()
	{
		if (m_IndicatorViewCount <= 0)
		{
			m_IndicatorViewCount = 0;
			IndicatorView.Start();
			if (UIManager.Exists())
			{
				// The input lock is skipped when no UIManager exists, but the indicator still
				// starts.
				UIManager.instance.LockInput();
			}
		}
		m_IndicatorViewCount++;
	}

	/// <summary>
	/// Hides the indicator and unlocks input when the count drops to 0. Continuing the example, the
	/// first stop takes 2 to 1 and keeps it shown, and the second takes 1 to 0 and hides it.
	/// forceUnlock hides it at any depth and zeroes the count. A stop with no matching start (0 to
	/// -1) also counts as at or below zero, so Unlock and Stop run again.
	/// </summary>
	private void stopIndicatorView(bool forceUnlock)
	{
		m_IndicatorViewCount--;
		if (forceUnlock || m_IndicatorViewCount <= 0)
		{
			m_IndicatorViewCount = 0;
			if (UIManager.Exists())
			{
				UIManager.instance.UnlockInput();
			}
			IndicatorView.Stop();
		}
	}
	#endregion

	#region アタック用
	public static void Attack()
	{
		s_Instance.attack();
	}

	/// <summary>
	/// Publishes the chosen unit's march to AppGlobal.unitToFieldMarchInfo from m_Type, the source
	/// field and unit index, and the target field. GetUnit must return a unit for (m_FromFieldId,
	/// m_UnitIndex), because GetFieldName is called on the result without a null check.
	/// </summary>
	private void attack()
	{
		UnitEditUnitData unitData = m_DataBase.GetUnit(m_FromFieldId, m_UnitIndex);
		AppGlobal.unitToFieldMarchInfo = new AppGlobal.UnitToFieldMarchInfo(
			m_Type, m_FromFieldId, m_UnitIndex, m_ToFieldId, unitData.GetFieldName()
		);
	}

	public static bool IsAttack()
	{
		return s_Instance.isAttack();
	}

	/// <summary>
	/// True only on the CardsFile_Units layout when the selected unit exists and IsSortieError
	/// reports no error for the target. The target is 0 whenever m_Type is above zero: for example,
	/// m_Type 2 with m_ToFieldId 15 checks field 0, and m_Type 0 with m_ToFieldId 15 checks field
	/// 15.
	/// </summary>
	private bool isAttack()
	{
		if (m_UnitLayout == UnitEditCommonDefine.UnitLayout.CardsFile_Units)
		{
			UnitEditUnitData unitData = m_DataBase.GetUnit(m_FromFieldId, m_UnitIndex);
			if (unitData != null)
			{
				int targetFieldId = (m_Type > 0) ? 0 : m_ToFieldId;
				return !unitData.IsSortieError(targetFieldId);
			}
		}
		return false;
	}

	public static bool IsEntry()
	{
		return s_Instance.isEntry();
	}

	/// <summary>
	/// Same as isAttack except that the target field is always 0, whatever m_Type and m_ToFieldId
	/// hold. isTrial, isRaid and isDebrisRaid below follow the same rule.
	/// </summary>
	private bool isEntry()
	{
		if (m_UnitLayout == UnitEditCommonDefine.UnitLayout.CardsFile_Units)
		{
			UnitEditUnitData unitData = m_DataBase.GetUnit(m_FromFieldId, m_UnitIndex);
			if (unitData != null)
			{
				int targetFieldId = 0;
				return !unitData.IsSortieError(targetFieldId);
			}
		}
		return false;
	}

	public static bool IsTrial()
	{
		return s_Instance.isTrial();
	}

	private bool isTrial()
	{
		if (m_UnitLayout == UnitEditCommonDefine.UnitLayout.CardsFile_Units)
		{
			UnitEditUnitData unitData = m_DataBase.GetUnit(m_FromFieldId, m_UnitIndex);
			if (unitData != null)
			{
				int targetFieldId = 0;
				return !unitData.IsSortieError(targetFieldId);
			}
		}
		return false;
	}

	public static bool IsRaid()
	{
		return s_Instance.isRaid();
	}

	private bool isRaid()
	{
		if (m_UnitLayout == UnitEditCommonDefine.UnitLayout.CardsFile_Units)
		{
			UnitEditUnitData unitData = m_DataBase.GetUnit(m_FromFieldId, m_UnitIndex);
			if (unitData != null)
			{
				int targetFieldId = 0;
				return !unitData.IsSortieError(targetFieldId);
			}
		}
		return false;
	}

	public static bool IsDebrisRaid()
	{
		return s_Instance.isDebrisRaid();
	}

	private bool isDebrisRaid()
	{
		if (m_UnitLayout == UnitEditCommonDefine.UnitLayout.CardsFile_Units)
		{
			UnitEditUnitData unitData = m_DataBase.GetUnit(m_FromFieldId, m_UnitIndex);
			if (unitData != null)
			{
				int targetFieldId = 0;
				return !unitData.IsSortieError(targetFieldId);
			}
		}
		return false;
	}
	#endregion

	#region チュートリアル
	public static GameObject AddTutorialArrow(GameObject newGameObject, UnitEditCommonDefine.ArrowLayer arrowLayer)
	{
		return s_Instance.addTutorialArrow(newGameObject, arrowLayer);
	}

	/// <summary>
	/// Attaches a tutorial arrow as a child of newGameObject and registers it under arrowLayer, so
	/// setTutorialArrowActiveLayer can later show or hide it together with the other arrows of that
	/// layer.
	/// </summary>
	private GameObject addTutorialArrow(GameObject newGameObject, UnitEditCommonDefine.ArrowLayer arrowLayer)
	{
		//矢印が既にあれば何もせず戻る
		Transform srcTransform = newGameObject.transform.FindChild("TutorialArrow");
		// A child named "TutorialArrow" is returned as it is and is not registered again, so
		// calling this repeatedly on the same object never stacks arrows or list entries.
		if (srcTransform != null)
		{
			return srcTransform.gameObject;
		}
		//
		GameObject tutorialArrow = loadInstantiate("SIM/UI/TutorialArrow");
		// The arrow takes the target's layer, including every child, so it is rendered by
		// whichever camera culls that layer.
		GameObjectUtility.SetLayerRecursively(tutorialArrow.transform, newGameObject.layer);
		tutorialArrow.name = "TutorialArrow";
		tutorialArrow.transform.parent = newGameObject.transform;		//親の子にしておく
		tutorialArrow.transform.position = newGameObject.transform.position;
		// The arrow first snaps to the parent's world position, then moves by a fixed offset;
		// Translate with no Space argument moves in the arrow's own local axes.
		tutorialArrow.transform.Translate(0.0f, 8.0f, -0.1f);
		
		// A list is created the first time a layer is used. Arrows on objects destroyed later stay
		// in their list as destroyed entries, and setTutorialArrowActive skips them.
		List<GameObject> gameObjectList = null;
		if(m_TutorialArrowListDictionary.ContainsKey(arrowLayer) == true)
		{
			// 取得
			gameObjectList = m_TutorialArrowListDictionary[arrowLayer];
		}
		else
		{
			// リストを作成
			gameObjectList = new List<GameObject>();
			
			// リストを追加
			m_TutorialArrowListDictionary.Add(arrowLayer, gameObjectList);
		}

		// リストに追加
		gameObjectList.Add(tutorialArrow);

		return tutorialArrow;
	}

	public static void UpdateTutorial(bool drag)
	{
		s_Instance.updateTutorial(drag);
	}
	
	/// <summary>
	/// Chooses which arrow layer is visible from the current layout, the tutorial step and whether
	/// a card is being dragged. During a drag, the drop-target layer is shown; otherwise the card
	/// to pick up is shown. updateLayoutObject calls this with drag false after every data update.
	/// </summary>
	private void updateTutorial(bool drag)
	{
		if (m_UnitLayout == UnitEditCommonDefine.UnitLayout.CardsFile_Units) {
			UnitEditCommonDefine.TutorialInfo tutorialInfo = m_DataBase.GetTutorialInfo();
			// On CardsFile_Units with a tutorial mode other than 3, nothing here changes, so
			// arrows keep whatever visibility they already had.
			if (tutorialInfo.Mode == 3) {
				switch (tutorialInfo.Value) {
				case UnitEditCommonDefine.TutorialValue.UnitCommanderSet:
					if (drag) {
						setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer.CommanderUnit);
					} else {
						setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer.CommanderCard);
					}
					break;
				case UnitEditCommonDefine.TutorialValue.UnitMonsterSet:
					if (drag) {
						setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer.MonsterUnit);
					} else {
						setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer.MonsterCard);
					}
					break;
				// Any other tutorial step in mode 3 hides every registered arrow.
				default:
					setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer.None);
					break;
				}
			}
		} else if(m_UnitLayout == UnitEditCommonDefine.UnitLayout.SkillUp) {
			UnitEditCommonDefine.TutorialInfo tutorialInfo = m_DataBase.GetTutorialInfo();
			// 8 is the same value as TUTORIAL.SYNTH. For example, with step SynthAddSet and drag
			// true, only SynthesisAdd arrows are shown; with drag false, only SynthesisCard arrows
			// are. SynthExec shows SynthesisExec regardless of drag.
			if (tutorialInfo.Mode == 8) {
				switch (tutorialInfo.Value) {
				case UnitEditCommonDefine.TutorialValue.SynthBaseSet:
					if (drag) {
						setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer.SynthesisBase);
					} else {
						setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer.SynthesisCard);
					}
					break;
				case UnitEditCommonDefine.TutorialValue.SynthAddSet:
					if (drag) {
						setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer.SynthesisAdd);
					} else {
						setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer.SynthesisCard);
					}
					break;
				case UnitEditCommonDefine.TutorialValue.SynthExec:
					setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer.SynthesisExec);
					break;
				default:
					setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer.None);
					break;
				}
			}
		} else {
			// Layouts other than CardsFile_Units and SkillUp always hide every registered arrow.
			setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer.None);
		}
	}
	
	/// <summary>
	/// Visits only layers that already have a list, and enables the one equal to arrowLayer while
	/// disabling the rest. A layer with no list, such as ArrowLayer.None in the calls above,
	/// therefore turns every registered arrow off.
	/// </summary>
	private void setTutorialArrowActiveLayer(UnitEditCommonDefine.ArrowLayer arrowLayer)
	{
		foreach(KeyValuePair<UnitEditCommonDefine.ArrowLayer, List<GameObject> > keyValuePairList in m_TutorialArrowListDictionary)
		{
			setTutorialArrowActive(keyValuePairList.Key, (keyValuePairList.Key == arrowLayer) ? true : false);
		}
	}
	
	private void setTutorialArrowActive(UnitEditCommonDefine.ArrowLayer arrowLayer, bool active)
	{
		if(m_TutorialArrowListDictionary.ContainsKey(arrowLayer) == true)
		{
			List<GameObject> gameObjectList = m_TutorialArrowListDictionary[arrowLayer];
			foreach(GameObject gameObject in gameObjectList)
			{
				// Destroyed arrows compare equal to null through UnityEngine.Object's equality
				// operator and are skipped, not removed.
				if(gameObject != null)
				{
					gameObject.SetActive(active);
				}
			}
		}
	}
	#endregion
	
	#region チュートリアル矢印タイプ
	public static void UpdateMenuButtonTutorialArrow(Transform parentTransform)
	{
		s_Instance.updateMenuButtonTutorialArrow(parentTransform);
	}
	
	/// <summary>
	/// Keeps at most one arrow over the menu button: it is created at step UnitEnd in tutorial mode
	/// 3 or SynthEnd in mode 8, and destroyed at any other step of those modes. With any other
	/// mode, the arrow is left as it is.
	/// </summary>
	private void updateMenuButtonTutorialArrow(Transform parentTransform)
	{
		UnitEditCommonDefine.TutorialInfo tutorialInfo = m_DataBase.GetTutorialInfo();
		if (tutorialInfo.Mode == 3)
        {
			UnitEditCommonDefine.TutorialValue tutorialValue = tutorialInfo.Value;
			switch (tutorialValue) {
			
			case UnitEditCommonDefine.TutorialValue.UnitEnd:
				// The arrow is created only when none is held, so calling this every frame does
				// not stack arrows. Its offset is applied in local space after it snaps to the
				// parent position, and it is then moved to the parent's layer.
				if(m_MenuButtonTutorialArrow == null)
				{
					m_MenuButtonTutorialArrow = loadInstantiate(
						"SIM/UI/TutorialArrow"
					);
					m_MenuButtonTutorialArrow.transform.parent = parentTransform;			//親の子にしておく
					m_MenuButtonTutorialArrow.transform.position = parentTransform.position;
					m_MenuButtonTutorialArrow.transform.Translate(0.0f, 86.0f, -20.0f);
					GameObjectUtility.SetLayerRecursively(m_MenuButtonTutorialArrow.transform, parentTransform.gameObject.layer);
				}
				break;
			default:
				if(m_MenuButtonTutorialArrow != null)
				{
					// Destroy runs at the end of the frame, and the field is not cleared. Until
					// then, the null check above still sees the old arrow, so the same-frame
					// creation path is skipped.
					Destroy(m_MenuButtonTutorialArrow);
				}
				break;
			}
		} else if (tutorialInfo.Mode == 8)
		{
			UnitEditCommonDefine.TutorialValue tutorialValue = tutorialInfo.Value;
			switch (tutorialValue) {
			
			case UnitEditCommonDefine.TutorialValue.SynthEnd:
				if(m_MenuButtonTutorialArrow == null)
				{
					m_MenuButtonTutorialArrow = loadInstantiate(
						"SIM/UI/TutorialArrow"
					);
					m_MenuButtonTutorialArrow.transform.parent = parentTransform;			//親の子にしておく
					m_MenuButtonTutorialArrow.transform.position = parentTransform.position;
					m_MenuButtonTutorialArrow.transform.Translate(0.0f, 86.0f, -20.0f);
					GameObjectUtility.SetLayerRecursively(m_MenuButtonTutorialArrow.transform, parentTransform.gameObject.layer);
				}
				break;
			default:
				if(m_MenuButtonTutorialArrow != null)
				{
					Destroy(m_MenuButtonTutorialArrow);
				}
				break;
			}
		}
	}

	public static void UpdateSymthesisButtonTutorialArrow(Transform parentTransform)
	{
		s_Instance.updateSynthesisButtonTutorialArrow(parentTransform);
	}
	
	/// <summary>
	/// Works like updateMenuButtonTutorialArrow for the synthesis button, but only in tutorial mode
	/// 8 and at step SynthBaseSet. Unlike the menu arrow, this one is not moved to the parent's
	/// layer.
	/// </summary>
	private void updateSynthesisButtonTutorialArrow(Transform parentTransform)
	{
		UnitEditCommonDefine.TutorialInfo tutorialInfo = m_DataBase.GetTutorialInfo();
		if (tutorialInfo.Mode == 8)
		{
			UnitEditCommonDefine.TutorialValue tutorialValue = tutorialInfo.Value;
			switch (tutorialValue) {
			
			case UnitEditCommonDefine.TutorialValue.SynthBaseSet:
				if(m_SynthesisButtonTutorialArrow == null)
				{
					m_SynthesisButtonTutorialArrow = loadInstantiate(
						"SIM/UI/TutorialArrow"
					);
					m_SynthesisButtonTutorialArrow.transform.parent = parentTransform;			//親の子にしておく
					m_SynthesisButtonTutorialArrow.transform.position = parentTransform.position;
					m_SynthesisButtonTutorialArrow.transform.Translate(0.0f, 70.0f, -0.1f);
				}
				break;
			default:
				if(m_SynthesisButtonTutorialArrow != null)
				{
					Destroy(m_SynthesisButtonTutorialArrow);
				}
				break;
			}
		}
	}

	public static bool IsDisplayMenuButtonTutorialArrow()
	{
		return s_Instance.isDisplayMenuButtonTutorialArrow();
	}

	private bool isDisplayMenuButtonTutorialArrow()
	{
		return m_MenuButtonTutorialArrow != null;
	}
	#endregion
	
	#region デベロッパーツール
	public static void DeveloperStartCounter(Action countZeroDelegate)
	{
		s_Instance.getDeveloperScript().StartCounter(countZeroDelegate);
	}

	/// <summary>
	/// The developer prefab is loaded and added to the scene root on first use, and later calls
	/// reuse the same object.
	/// </summary>
	private UnitEditDeveloperScript getDeveloperScript()
	{
		//初回用読み込み呼び出し
		if (m_DeveloperGameObject == null)
		{
			m_DeveloperGameObject = loadInstantiate(
				"SIM/UnitEdit/Prefabs/UnitEditDeveloperPrefab"
			);
			SceneManager.AppendSceneRoot(m_DeveloperGameObject);
		}
		
		return m_DeveloperGameObject.GetComponent<UnitEditDeveloperScript>();
	}
	#endregion

	#region Activity Lifecycle
	//初期化
	private void Awake()
	{
		//インスタンスを保管
		s_Instance = this;
		//
	    m_CardLevelUpResource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditCardLevelUpPrefab");
		// Both effect resources are loaded once here and handed out through CardLevelUpResource
		// and CardStateResource. s_Instance is assigned first, so the statics work from here on.
		m_CardStateResource = ResourceManager.Load("SIM/UnitEdit/Prefabs/UnitEditCardStatePrefab");
		// TouchMaskの生成
		m_TouchMask = loadInstantiate("SIM/UnitEdit/Prefabs/UnitEditTouchMaskPrefab");
		// The mask is registered as a scene root and shown immediately, so touches are blocked
		// until setup has built the first layout.
		SceneManager.AppendSceneRoot(m_TouchMask);
		TouchMask = true;
		
		// 直前のレイアウトを記録
		m_BackupUnitLayout = UnitEditCommonDefine.UnitLayout.CardsFile_Units;

		// 各パラメータの値を決定する
		m_NetworkMode = true;
		// These two assignments replace the Inspector values, so Start always sees network mode on
		// and debug connect off.
		m_DebugConnect = false;
		AppGlobal.FieldToUnitMarchInfo param = AppGlobal.fieldToUnitMarchInfo;
		// March info from the calling scene supplies the target field, list type, source field,
		// unit index and return scene.
		if (param != null) {
			m_ToFieldId			= param.to_field_id;
			m_Type				= param.type;
			m_RequestFieldId	= param.from_field_id;
			m_RequestUnitIndex	= param.unit_idx;
			m_BackSceneName		= param.back_scene;
			if (m_RequestUnitIndex < 0) {
				m_RequestUnitIndex = 0;
			}
		} else {
			// Without march info, the source field falls back to AppGlobal.fieldID, and the target
			// field, list type and unit index are all 0.
			m_ToFieldId = 0;
			m_Type = 0;
			m_RequestFieldId = AppGlobal.fieldID;
			m_RequestUnitIndex = 0;
			m_BackSceneName = string.Empty;
		}
		//
		AppGlobal.TrialToUnitMarchInfo trial_info = AppGlobal.trialToUnitMarchInfo;
		// The trial, raid and debris-raid lists are copied only when AppGlobal carries them;
		// otherwise those fields keep null and 0.
		if (trial_info != null)
		{
			m_ExamList = trial_info.list;
			m_ExamId = trial_info.uniq_id;
		}
		//
		AppGlobal.RaidToUnitMarchInfo raid_info = AppGlobal.raidToUnitMarchInfo;
		if (raid_info != null)
		{
			m_RaidList = raid_info.list;
			m_RaidId = raid_info.uniq_id;
		}
		//
		AppGlobal.DebrisRaidToUnitMarchInfo debrisraid_info = AppGlobal.debrisraidToUnitMarchInfo;
		if (debrisraid_info != null)
		{
			m_DebrisRaidList = debrisraid_info.list;
			m_DebrisRaidId = debrisraid_info.uniq_id;
		}
		//
		m_Mode = AppGlobal.GetArenaTransition();
		// For the four arena transitions, a fixed scene name replaces whatever back_scene the
		// march info supplied. None and unlisted values keep the march info's name, or
		// string.Empty.
		switch (m_Mode)
		{
		case AppGlobal.ArenaTransition.None:
		default:
			break;
		case AppGlobal.ArenaTransition.Duel:
			m_BackSceneName = "DuelList";
			break;
		case AppGlobal.ArenaTransition.Raid:
			m_BackSceneName = "RaidList";
			break;
		case AppGlobal.ArenaTransition.Trial:
			m_BackSceneName = "TrialList";
			break;
		case AppGlobal.ArenaTransition.DebrisRaid:
			m_BackSceneName = "DebrisRaidList";
			break;
		}
	}
	
	//開始時処理(1フレーム目のUpdateの直前)
	private IEnumerator Start()
	{
		//進行
		FadeManager.SetBlack();		//FadeManager.BlackInをしないのでここで黒にする。
		// The screen is set to black first because the first layout fades in with BlackIn and no
		// earlier fade runs. With the values Awake assigns, this debug branch is not entered.
		if (m_NetworkMode && m_DebugConnect)
		{
			//接続情報をシーンから取得する場合
			GameObject connectGameObject = GameObject.Find("DebugConnect");
			if (connectGameObject != null)
			{
				DebugConnect debugConnect = connectGameObject.GetComponent<DebugConnect>();
				if (debugConnect != null)
				{
					yield return StartCoroutine(debugConnect.GetAsync());
				}
			}
		}
		//初期受信を取得する場合
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.IDLE)
		{
			// Polls once per frame until the prefetch stops being BUSY, then builds from its
			// result. The prefetch state is reset only after setup has consumed the result.
			while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
			{
				yield return null;
			}
			setup(CUnitEditPrefetch.s_Result);
			CommonPrefetch.Reset();
		} else
		{
			// With no prefetch running, a MonsterView request is created for the target field and
			// list type, with setup as its callback; no reference to the request is kept.
			new UnitEditUpdater.MonsterView(
				null,
				setup,
				null,
				m_ToFieldId,
				m_Type
			);
		}
		yield break;
	}
	
	//毎フレーム処理
	private void Update()
	{
		// A one-way latch: it clears m_ReloadEnable on the first frame where the mask is hidden,
		// no drag is active and ServerWebAccessMain.ReloadTime is at or below zero.
		if (m_ReloadEnable)
		{
			if (!m_TouchMask.activeInHierarchy && !m_DragMode && ServerWebAccessMain.ReloadTime <= 0)
			{
				m_ReloadEnable = false;
			}
		}
	}

	// アプリケーションのポーズとポーズ解除
	private void OnApplicationPause(bool pause)
	{
		// Runs only on resume. The six listed layouts return without reloading; any other layout
		// value requests a fresh MonsterView.
		if (!pause)
		{
			switch (m_UnitLayout)
			{
			case UnitEditCommonDefine.UnitLayout.CardsFile:
			case UnitEditCommonDefine.UnitLayout.CardsFile_Units:
			case UnitEditCommonDefine.UnitLayout.Units_Units:
			case UnitEditCommonDefine.UnitLayout.SkillUp:
			case UnitEditCommonDefine.UnitLayout.SkillLearn:
			case UnitEditCommonDefine.UnitLayout.MonsterAwake:
				return;
			}
			// Passing false to setup keeps the current m_FieldId, so the player stays on the town
			// they were viewing.
			Action<Dictionary<string, object>> action = (Dictionary<string, object> dict) => {
				setup(dict, false);
			};
			new UnitEditUpdater.MonsterView(
				null,
				action,
				null,
				m_ToFieldId,
				m_Type
			);
		}
	}
	#endregion

	// プレハブ作成
	private static GameObject loadInstantiate(string resourceName)
	{
		// Returns null when the loaded resource is not a GameObject, because the as cast yields
		// null instead of throwing.
		UnityEngine.Object source = ResourceManager.Load(resourceName);
		
		return Instantiate(source) as GameObject;
	}

	// 項目初期化
	//初期化
	private void setup(Dictionary<string, object> dict)
	{
		// The single-argument dictionary form is the first-load path and always treats the load as
		// a town change.
		setup(dict, true);
	}

	// 項目初期化
	//初期化
	private void setup(SIM_MonsterView monsterView)
	{
		// Builds from a typed MonsterView through m_DataBase.Init rather than Parse, always resets
		// m_FieldId to the requested field, and creates the layout without a fade.
		m_DataBase.Init(monsterView);
		m_FieldId = m_RequestFieldId;
		CreateLayoutObject(m_UnitLayout, null, false);
		TouchMask = false;
	}

	/// <summary>
	/// townChange decides whether m_FieldId returns to m_RequestFieldId. The layout is then rebuilt
	/// without a fade, and the touch mask is dropped.
	/// </summary>
	private void setup(Dictionary<string, object> dict, bool townChange)
	{
		m_DataBase.Parse(dict);
		//
		if (townChange) {
			m_FieldId = m_RequestFieldId;
		}
		//
		CreateLayoutObject(m_UnitLayout, null, false);
		TouchMask = false;
	}

	/// <summary>
	/// Loads the named TextAsset, instantiates it, and parses its text with ServerSimpleJSON into a
	/// dictionary.
	/// </summary>
	public static Dictionary<string, object> LoadJsonDict(string filename)
	{
		var data = Instantiate(ResourceManager.Load(filename, typeof(TextAsset))) as TextAsset;
		ServerSimpleJSON json = new ServerSimpleJSON(data.text, true);
		return json.parse();
	}

	#region レイアウト情報生成用
	/// <summary>
	/// Replaces the current layout. The work is wrapped in fadeOutAction, which runs after the
	/// black fade-out when fadeOut is true, or at once otherwise. The indicator started below is
	/// stopped inside that action: directly, or through the layout's SetBaseMonster callback when a
	/// base monster is set.
	/// </summary>
	private void CreateLayoutObject(UnitEditCommonDefine.UnitLayout unitLayout, Action action, bool fadeOut)
	{
		Action fadeOutAction = () => {
			// The old layout gets Release before Destroy so that it can clean up before the new
			// prefab is loaded.
			if (m_LauoutGameObject != null) {
				UnitEditLayoutBase modUnitLayout = m_LauoutGameObject.GetComponent<UnitEditLayoutBase>();
				if (modUnitLayout != null) {
					modUnitLayout.Release();
				}
				Destroy(m_LauoutGameObject);
			}
			
			//
			SIM_Monster monster = m_DataBase.GetBaseMonster();

			// 直前のレイアウトを記録
			if (m_BackupUnitLayout != m_UnitLayout)
			{
				// The base monster is read just above, before this Reset, so the value handed to
				// the new layout is the one held before the reset.
				m_DataBase.Reset();
				// The layout being left is recorded only when it is an edit layout. Example: going
				// from CardsFile_Units to SkillUp with backup CardsFile_Units skips the Reset and
				// keeps the backup. Returning from SkillUp then sees the backup differ, so the
				// database is reset, and the backup stays CardsFile_Units.
				switch (m_UnitLayout)
				{
				case UnitEditCommonDefine.UnitLayout.CardsFile:
				case UnitEditCommonDefine.UnitLayout.CardsFile_Units:
				case UnitEditCommonDefine.UnitLayout.Units_Units:
					m_BackupUnitLayout = m_UnitLayout;
					break;
				}
			}
			
			//
			m_UnitLayout = unitLayout;
			// m_LayoutType is assigned only for the six listed layouts; any other value keeps the
			// previous type.
			switch (m_UnitLayout)
			{
			case UnitEditCommonDefine.UnitLayout.CardsFile:			//カード編成
			case UnitEditCommonDefine.UnitLayout.CardsFile_Units:	//カード部隊(ユニット入れ替え)
			case UnitEditCommonDefine.UnitLayout.Units_Units:		//部隊入替え
				m_LayoutType = UnitEditCommonDefine.LayoutType.Edit;
				break;
			case UnitEditCommonDefine.UnitLayout.SkillUp:			//スキル合成
			case UnitEditCommonDefine.UnitLayout.SkillLearn:		//スキル習得
				m_LayoutType = UnitEditCommonDefine.LayoutType.Skill;
				break;
			case UnitEditCommonDefine.UnitLayout.MonsterAwake:		//超痛覚醒
				m_LayoutType = UnitEditCommonDefine.LayoutType.Awake;
				break;
			}
			// The prefab name is built from r_LayoutName indexed by the new layout's integer
			// value.
			m_LauoutGameObject = loadInstantiate(
				"SIM/UnitEdit/Prefabs/UnitEditLayoutView" + r_LayoutName[(int)unitLayout] + "Prefab"
			);
			SceneManager.AppendSceneRoot(m_LauoutGameObject);
			// Data is pushed into the new layout before the fade-in, so the first visible frame
			// already shows current data and tutorial arrows.
			updateLayoutObject();
			//
			if (monster != null) {
				// 続きのベースを決めるスクリプトが存在する場合。
				UnitEditLayoutBase modUnitLayout = m_LauoutGameObject.GetComponent<UnitEditLayoutBase>();
				if (modUnitLayout != null)
				{
					// When the layout takes a base monster, stopping the indicator and fading in
					// are deferred until the layout calls this back. The return below skips the
					// direct path so that they do not run twice.
					System.Action nextAction = () => {
						stopIndicatorView(false);
						FadeManager.BlackIn();
					};
					modUnitLayout.SetBaseMonster(monster, nextAction);
					return;
				}
			}
			// When there is no base monster or no layout component, the indicator is stopped and
			// the screen fades in right away.
			stopIndicatorView(false);
			FadeManager.BlackIn();
		};
		//
		startIndicatorView();

		// The extra action is queued after the layout swap, so it runs once the new layout exists.
		if (fadeOut) {
			FadeManager.AddFadeOutAction(() => fadeOutAction());
			if (action != null) {
				FadeManager.AddFadeOutAction(() => action());
			}
			FadeManager.BlackOut();
		} else {
			// Without a fade, the extra action is never run.
			fadeOutAction();
		}
	}

	private void CreateLayoutObject(UnitEditCommonDefine.UnitLayout unitLayout, Action action)
	{
		CreateLayoutObject(unitLayout, action, true);
	}

	private void CreateLayoutObject(UnitEditCommonDefine.UnitLayout unitLayout)
	{
		CreateLayoutObject(unitLayout, null, true);
	}

	// レイアウト情報更新用
	private void updateLayoutObject()
	{
		// Pushes the whole database into the current layout, then resets tutorial arrows to their
		// non-drag state. Nothing happens before the first layout exists or when the prefab has no
		// UnitEditLayoutBase.
		if (m_DataBase != null && m_LauoutGameObject != null)
		{
			// 基礎ベースを決める機能が存在する場合。
			UnitEditLayoutBase modUnitLayout = m_LauoutGameObject.GetComponent<UnitEditLayoutBase>();
			if (modUnitLayout != null)
			{
				modUnitLayout.Setup(m_DataBase);		// 情報を更新する
				// チュートリアルを機能させる
				updateTutorial(false);
			}
		}
	}

	// モンスターをモンスターページに行く
	private void setMonsterPage(UnitEditCommonDefine.UnitEditUniqId uniqId)
	{
		// Nothing happens when no layout is loaded or the layout has no UnitEditLayoutBase.
		if (m_LauoutGameObject != null) {
			UnitEditLayoutBase modUnitLayout = m_LauoutGameObject.GetComponent<UnitEditLayoutBase>();
			if (modUnitLayout != null)
			{
				modUnitLayout.SetMonsterPage(uniqId);
			}
		}
	}

	// レイアウト情報更新用(コルチン)
	private void _refleshLayoutObject()
	{
		if (m_DataBase != null && m_LauoutGameObject != null)
		{
			// 最新のデータに更新する
			UnitEditLayoutBase modUnitLayout = m_LauoutGameObject.GetComponent<UnitEditLayoutBase>();
			if (modUnitLayout != null)
			{
				modUnitLayout.Refresh(m_DataBase);
			}
		}
	}
	/// <summary>
	/// Unity runs a coroutine's body synchronously until its first yield, so the Refresh below
	/// happens during the StartCoroutine call itself.
	/// </summary>
	private IEnumerator coRefleshLayoutObject()
	{
		_refleshLayoutObject();
		yield break;
	}

	// レイアウト情報更新用(コルチン)
	private void refleshLayoutObject()
	{
		StartCoroutine(coRefleshLayoutObject());
	}
	#endregion

	#region ウィンドウのオーバーライド用
	/// <summary>
	/// Switches to the town at townIndex behind a black fade. GetFieldId turns the selector's index
	/// into a field ID, and the layout is refreshed before fading back in. The indicator covers the
	/// whole transition.
	/// </summary>
	private void ChangeTown(int townIndex)
	{
		startIndicatorView();

		Action fadeOutAction = () => {
			m_FieldId = m_DataBase.GetFieldId(townIndex);
			updateLayoutObject();
			stopIndicatorView(false);
			FadeManager.BlackIn();
		};
		FadeManager.AddFadeOutAction(() => fadeOutAction());
		FadeManager.BlackOut();
	}

	private void ChangeTownUnit(int townIndex, int unitIndex)
	{
		startIndicatorView();

		Action fadeOutAction = () => {
			// The layout-view script is searched for among the children of this object's parent.
			// The field change, unit jump, refresh, indicator stop and fade-in all run only when
			// that script and its drag-check script are both found.
			UnitEditLayoutViewCUScript cuscript = gameObject.transform.parent.GetComponentInChildren<UnitEditLayoutViewCUScript>();
			if (cuscript != null) {
				UnitEditUnitDragCheckScript newScript = cuscript.m_UnitDragCheckScript;
				if (newScript != null) {
					m_FieldId = m_DataBase.GetFieldId(townIndex);
					newScript.SetCurrentUnitImmediate(unitIndex);
					updateLayoutObject();
					stopIndicatorView(false);
					FadeManager.BlackIn();
				}
			}
		};
		FadeManager.AddFadeOutAction(() => fadeOutAction());
		FadeManager.BlackOut();
	}

	public static void ReturnUnitLayout(System.Action action)
	{
		s_Instance.returnUnitLayout(action);
	}

	/// <summary>
	/// Restores the base monster and then rebuilds the last recorded edit layout with a fade,
	/// running action after the swap.
	/// </summary>
	private void returnUnitLayout(System.Action action)
	{
		m_DataBase.ResetBaseMonster();
		CreateLayoutObject(m_BackupUnitLayout, action);
	}
	#endregion

	#region ウィンドウのオープン用
	public static void OpenLayoutSelector()
	{
		s_Instance.openLayoutSelector();
	}

	private void openLayoutSelector()
	{
		// Only one front window at a time; the request is ignored while m_FrontWindow is set.
		if(m_FrontWindow != null) {
			return;
		}
		//アプリケーションスクリプトがシーンルート化しておく。シーンが設定されるのが遅い場合があるため。
		m_FrontWindow = loadInstantiate(
			"SIM/UnitEdit/Prefabs/UnitEditLayoutSelectorPrefab"
		);
		SceneManager.AppendSceneRoot(m_FrontWindow);

		UnitEditLayoutSelectorScript layoutSelectorScript = m_FrontWindow.GetComponent<UnitEditLayoutSelectorScript>();
		// The selector reports the chosen layout as an int, which is cast back to UnitLayout and
		// opened with a fade. The current layout is passed in as the selector's initial value.
		Action<int> action = (int unitLayout) => {
			CreateLayoutObject((UnitEditCommonDefine.UnitLayout)unitLayout);
		};
		layoutSelectorScript.OpenWindow(action, null, (int)m_UnitLayout);
	}

	public static void OpenSkillLayoutSelector(Action action)
	{
		s_Instance.openSkillLayoutSelector(action);
	}

	private void openSkillLayoutSelector(Action action)
	{
		if(m_FrontWindow != null) {
			return;
		}
		//アプリケーションスクリプトがシーンルート化しておく。シーンが設定されるのが遅い場合があるため。
		m_FrontWindow = loadInstantiate(
			"SIM/UnitEdit/Prefabs/UnitEditSkillLayoutSelectorPrefab"
		);
		SceneManager.AppendSceneRoot(m_FrontWindow);
		UnitEditSkillLayoutSelectorScript layoutSelectorScript = m_FrontWindow.GetComponent<UnitEditSkillLayoutSelectorScript>();
		// The caller's action is chained after the layout swap. The selector also receives the
		// tutorial info, which the layout selector above does not get.
		Action<int> nextAction = (int unitLayout) => {
			CreateLayoutObject((UnitEditCommonDefine.UnitLayout)unitLayout, action);
		};
		UnitEditCommonDefine.TutorialInfo info = m_DataBase.GetTutorialInfo();
		layoutSelectorScript.OpenWindow(nextAction, null, info);
	}

	public static void OpenTownSelector()
	{
		s_Instance.openTownSelector();
	}
	
	public static void OpenTownUnitSelector()
	{
		s_Instance.openTownUnitSelector();
	}
	
	private void openTownUnitSelector()
	{
		if(m_FrontWindow != null) {
			return;
		}
		//
		m_FrontWindow = loadInstantiate(
			"SIM/UnitEdit/Prefabs/UnitEditTownUnitSelectorPrefab"
		);
		SceneManager.AppendSceneRoot(m_FrontWindow);
		UnitEditTownUnitSelectWindow townUnitWindow = m_FrontWindow.GetComponent<UnitEditTownUnitSelectWindow>();
		// The same target rule as isAttack: the window is told field 0 when m_Type is above zero,
		// otherwise m_ToFieldId. The window's choice goes to ChangeTownUnit.
		townUnitWindow.SetStatus(m_DataBase, ChangeTownUnit, null, m_FieldId, (m_Type > 0) ? 0 : m_ToFieldId);
		townUnitWindow.Show();
	}

	private void openTownSelector()
	{
		if(m_FrontWindow != null) {
			return;
		}
		// アプリケーションスクリプトがシーンルート化しておく。シーンが設定されるのが遅い場合があるため。
		m_FrontWindow = loadInstantiate(
			"SIM/UnitEdit/Prefabs/UnitEditTownSelectorPrefab"
		);
		SceneManager.AppendSceneRoot(m_FrontWindow);
		UnitEditTownSelectorScript townSelectorScript = m_FrontWindow.GetComponent<UnitEditTownSelectorScript>();
		// The window receives the field list, and the index it returns goes to ChangeTown.
		townSelectorScript.OpenWindow(m_DataBase.GetFieldDataList(), ChangeTown, null);
	}

	public static void OpenSortSelector()
	{
		s_Instance.openSortSelector();
	}

	private void openSortSelector()
	{
		if(m_FrontWindow != null) {
			return;
		}
		// アプリケーションスクリプトがシーンルート化しておく。シーンが設定されるのが遅い場合があるため。
		m_FrontWindow = loadInstantiate(
			"SIM/UnitEdit/Prefabs/UnitEditSortSelectorPrefab"
		);
		SceneManager.AppendSceneRoot(m_FrontWindow);
		UnitEditSortSelectorScript sortSelectorScript = m_FrontWindow.GetComponent<UnitEditSortSelectorScript>();
		
		// Expects at least three sort entries, because indexes 0 to 2 are read. The keys are
		// stored locally, then sent as key/order pairs through SortKeySet, and the layout is
		// refreshed at once without waiting for that request.
		Action<UnitEditCommonDefine.SortInfo[]> action = (UnitEditCommonDefine.SortInfo[] sortInfoArray) => {
			m_DataBase.SetSortInfoArray(sortInfoArray);
			new UnitEditUpdater.SortKeySet(
				null,
				null,
				null,
				(int)sortInfoArray[0].Key,
				(int)sortInfoArray[0].Order,
				(int)sortInfoArray[1].Key,
				(int)sortInfoArray[1].Order,
				(int)sortInfoArray[2].Key,
				(int)sortInfoArray[2].Order
			);
			updateLayoutObject();
		};
		sortSelectorScript.OpenWindow(m_DataBase.GetSortInfoArray(), action, null);
	}

	public static void OpenMonsterCardWindow(UnitEditMonsterData monsterData)
	{
		s_Instance.openMonsterCardWindow(monsterData);
	}

	private void openMonsterCardWindow(UnitEditMonsterData monsterData)
	{
		if(m_FrontWindow != null) {
			return;
		}
		// アプリケーションスクリプトがシーンルート化しておく。シーンが設定されるのが遅い場合があるため。
		m_FrontWindow = loadInstantiate(
			"SIM/UnitEdit/Prefabs/UnitEditMonsterCardWindowPrefab"
		);
		SceneManager.AppendSceneRoot(m_FrontWindow);
		UnitEditMonsterCardWindowScript monsterCardWindowScript = m_FrontWindow.GetComponent<UnitEditMonsterCardWindowScript>();

		List<UnitEditMonsterData> dataList;
		// Present items page through the present list and other monsters through the monster list,
		// so the window only cycles among cards of the same kind.
		if (monsterData.IsPresent()) {
			dataList = m_DataBase.GetMonsterDataListPresent();
		} else {
			dataList = m_DataBase.GetMonsterDataListMonster();
		}
		int currentHeadCount = 0;
		int maxHeadCount = 0;
		// Headcounts come from the monster's own field, or from the current field when that lookup
		// returns null. When both lookups fail, 0 and 0 are passed.
		UnitEditFieldData fieldData = m_DataBase.GetFieldData(monsterData.GetFieldId());
		if (fieldData == null) {
			fieldData = m_DataBase.GetFieldData(m_FieldId);
		}
		if (fieldData != null) {
			currentHeadCount = fieldData.GetHeadcountNow();
			maxHeadCount = fieldData.GetHeadcountMax();
		}
		monsterCardWindowScript.OpenWindow(monsterData, dataList, currentHeadCount, maxHeadCount);
	}

	public static void OpenCommanderCardWindow(UnitEditCommanderData commanderData)
	{
		s_Instance.openCommanderCardWindow(commanderData);
	}

	/// <summary>
	/// Opens with the full commander list, so the window can page through all commanders from the
	/// tapped one.
	/// </summary>
	private void openCommanderCardWindow(UnitEditCommanderData commanderData)
	{
		if(m_FrontWindow != null) {
			return;
		}
		// アプリケーションスクリプトがシーンルート化しておく。シーンが設定されるのが遅い場合があるため。
		m_FrontWindow = loadInstantiate(
			"SIM/UnitEdit/Prefabs/UnitEditCommanderCardWindowPrefab"
		);
		SceneManager.AppendSceneRoot(m_FrontWindow);
		UnitEditCommanderCardWindowScript commanderCardWindowScript = m_FrontWindow.GetComponent<UnitEditCommanderCardWindowScript>();

		List<UnitEditCommanderData> dataList = m_DataBase.GetCommanderDataList();
		commanderCardWindowScript.OpenWindow(commanderData, dataList);
	}
	#endregion

	#region メッセージウィンドウ用
	public static void OpenOkCancelWindow(
		UnitEditCommonDefine.MessageType messageType,
		Action<UnitEditCommonDefine.UserData> okAction,
		Action<UnitEditCommonDefine.UserData> cancelAction,
		UnitEditCommonDefine.UserData userData,
		UnitEditCommonDefine.Wildcard wildcard
	) {
		s_Instance.openOkCancelWindow(messageType, okAction, cancelAction, userData, wildcard);
	}
	
	private void openOkCancelWindow(
		UnitEditCommonDefine.MessageType messageType,
		Action<UnitEditCommonDefine.UserData> okAction,
		Action<UnitEditCommonDefine.UserData> cancelAction,
		UnitEditCommonDefine.UserData userData,
		UnitEditCommonDefine.Wildcard wildcard
	) {
		//
		if (m_OkCancelWindow != null) {
			// Only one OK/Cancel window at a time, shared with the string overload below; a second
			// request is dropped and its callbacks never run.
			return;
		}

		//
		m_OkCancelWindow = loadInstantiate(
			"SIM/UnitEdit/Prefabs/UnitEditOkCancelWindowPrefab"
		);
		SceneManager.AppendSceneRoot(m_OkCancelWindow);

		//
		UnitEditOkCancelWindowScript okCancelWindow = m_OkCancelWindow.GetComponent<UnitEditOkCancelWindowScript>();
		okCancelWindow.OpenWindow(messageType, okAction, cancelAction, userData, wildcard);
	}

	public static void OpenOkCancelWindow(
		string message,
		Action<UnitEditCommonDefine.UserData> okAction,
		Action<UnitEditCommonDefine.UserData> cancelAction,
		UnitEditCommonDefine.UserData userData = null
	) {
		s_Instance.openOkCancelWindow(message, okAction, cancelAction, userData);
	}
	
	/// <summary>
	/// A plain-string message uses the multiline window prefab in the same slot as the typed
	/// OK/Cancel window.
	/// </summary>
	private void openOkCancelWindow(
		string message,
		Action<UnitEditCommonDefine.UserData> okAction,
		Action<UnitEditCommonDefine.UserData> cancelAction,
		UnitEditCommonDefine.UserData userData
	) {
		//
		if (m_OkCancelWindow != null) {
			return;
		}
		
		//
		m_OkCancelWindow = loadInstantiate(
			"SIM/UnitEdit/Prefabs/UnitEditMultilineWindowPrefab"
		);
		SceneManager.AppendSceneRoot(m_OkCancelWindow);
		
		//
		UnitEditMultilineWindowScript okCancelWindow = m_OkCancelWindow.GetComponent<UnitEditMultilineWindowScript>();
		okCancelWindow.OpenWindow(message, okAction, cancelAction, userData);
	}

	public static void OpenOkWindow(
		UnitEditCommonDefine.MessageType messageType,
		Action action = null,
		UnitEditCommonDefine.Wildcard wildcard = null
	) {
		s_Instance.openOkWindow(messageType, action, wildcard);
	}
	
	/// <summary>
	/// Uses its own slot, so it can appear on top of an OK/Cancel window. A request made while an
	/// OK window is open is dropped, and its action never runs.
	/// </summary>
	private void openOkWindow(
		UnitEditCommonDefine.MessageType messageType,
		Action action,
		UnitEditCommonDefine.Wildcard wildcard
	) {
		//
		if (m_OkWindow != null) {
			return;
		}
		
		//
		m_OkWindow = loadInstantiate(
			"SIM/UnitEdit/Prefabs/UnitEditOkWindowPrefab"
		);
		SceneManager.AppendSceneRoot(m_OkWindow);
		
		//
		UnitEditOkWindowScript okCancelWindow = m_OkWindow.GetComponent<UnitEditOkWindowScript>();
		okCancelWindow.OpenWindow(messageType, action, wildcard);
	}

	public static void OpenOkWindow(
		string message,
		Action action
	) {
		s_Instance.openOkWindow(message, action);
	}

	/// <summary>
	/// A plain-string message uses the multiline prefab, sharing the m_OkWindow slot with the typed
	/// version.
	/// </summary>
	private void openOkWindow(
		string message,
		Action action
	) {
		//
		if (m_OkWindow != null) {
			return;
		}
		
		//
		m_OkWindow = loadInstantiate(
			"SIM/UnitEdit/Prefabs/UnitEditMultilineWindowPrefab"
		);
		SceneManager.AppendSceneRoot(m_OkWindow);
		
		//
		UnitEditMultilineWindowScript okCancelWindow = m_OkWindow.GetComponent<UnitEditMultilineWindowScript>();
		okCancelWindow.OpenWindow(message, action);
	}

	public static void WaitOpenOkWindow(
		UnitEditCommonDefine.MessageType messageType,
		Action action,
		UnitEditCommonDefine.Wildcard wildcard
	) {
		s_Instance.waitOpenOkWindow(messageType, action, wildcard);
	}
	
	/// <summary>
	/// Use this form when an OK window may already be open: the request is queued, not dropped.
	/// </summary>
	private void waitOpenOkWindow(
		UnitEditCommonDefine.MessageType messageType,
		Action action,
		UnitEditCommonDefine.Wildcard wildcard
	) {
		StartCoroutine(coWaitOpenOkWindow(messageType, action, wildcard));
	}

	private IEnumerator coWaitOpenOkWindow(
		UnitEditCommonDefine.MessageType messageType,
		Action action,
		UnitEditCommonDefine.Wildcard wildcard
	) {
		// Checks once per frame until the current OK window is gone, then opens the new one.
		// Several queued requests all see the slot free on the same frame; the first one opens its
		// window and the rest are dropped by the slot check.
		while(m_OkWindow != null) {
			yield return null;
		}

		s_Instance.openOkWindow(messageType, action, wildcard);
	}

	public static void WaitOpenOkWindow(
		string message,
		Action action
	) {
		s_Instance.waitOpenOkWindow(message, action);
	}

	private void waitOpenOkWindow(
		string message,
		Action action
	) {
		StartCoroutine(coWaitOpenOkWindow(message, action));
	}
	
	private IEnumerator coWaitOpenOkWindow(
		string message,
		Action action
	) {
		while(m_OkWindow != null) {
			yield return null;
		}
		
		s_Instance.openOkWindow(message, action);
	}
	#endregion

	#region CPプルチェイン用
	public static void OpenCpPurchaseFlow(int currentCp, CPPurchaseFlowScript.Done doneAction)
	{
		s_Instance.openCpPurchaseFlow(currentCp, doneAction);
	}

	private void openCpPurchaseFlow(int currentCp, CPPurchaseFlowScript.Done doneAction)
	{
		if(m_FrontWindow != null) {
			return;
		}
		// アプリケーションスクリプトがシーンルート化しておく。シーンが設定されるのが遅い場合があるため。
		GameObject cpPurchaseFlowGameObject = m_FrontWindow = Instantiate(m_CpPurchaseFlowPrefab) as GameObject;
		SceneManager.AppendSceneRoot(m_FrontWindow);
		CPPurchaseFlowScript cpPuchaseFlowScript = cpPurchaseFlowGameObject.GetComponent<CPPurchaseFlowScript>();
		cpPuchaseFlowScript.Begin(currentCp, doneAction);
	}
	#endregion

	#region インフォメーションバー用
	public static void OpenInformationBar(string message)
	{
		s_Instance.openInformationBar(message);
	}

	private void openInformationBar(string message)
	{
		// The bar is created on the first message and reused afterwards. Each message is pushed to
		// the same bar with the same 1.5f value.
		if (m_InformationBar == null) {
			GameObject newGameObject = Instantiate(m_InformationBarPrefab) as GameObject;
			SceneManager.AppendSceneRoot(newGameObject);
			m_InformationBar = newGameObject.GetComponent<InformationBarScript>();
		}
		m_InformationBar.PushMessage(message, 1.5f);
	}
	#endregion
}
