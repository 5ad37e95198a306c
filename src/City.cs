/*
 * Runs the city scene. It loads the city state from the server, or from a result that
 * CCityPrefetch already fetched, and builds the ground, facilities and roads from it. After that
 * it runs a per-frame state machine over EXEC_MODE and EXEC_SUB_MODE. Request delegates pass
 * successful responses to the SetServerData coroutine, which ends by setting Mode to EM_NORMAL and
 * re-enabling the component; Start and Update both depend on that. m_Mode is assigned only in the
 * Mode setter, so every mode change also updates camera control, input suppression, the sub mode,
 * the error return mode and the tutorial arrows. Update handles taps, periodic reloads and error
 * recovery. LateUpdate places the tutorial arrows and moves the audio listening position with the
 * camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

//! シティシーン
public class City : MonoBehaviour
{
    //! 建設可否
    public enum BUILD_STATUS : byte
    {
        /// <summary>
        /// Returned by GetBuildStatus, which never returns CP_SHORTAGE itself.
        /// </summary>
        NG = 0,
        OK = 1,
        OK_USE_CP = 2,
        CP_SHORTAGE = 3,
    }

    //! フィールドマップ種別(2:城)
    public enum FIELD_MAP_TYPE : byte
    {
        EVENT = 3,
    }

    //! チップ設定タイプ
    public enum CHIP_SETTING_TYPE : int
    {
        CST_NONE = 0,
        CST_DATA_ASSIGN = 1,
    }

    //! 実行モード
    public enum EXEC_MODE : byte
    {
        /// <summary>
        /// EM_SERVER_REQUEST is 0, so m_Mode starts in it by default until SetServerData moves it
        /// to EM_START and then to EM_NORMAL.
        /// </summary>
        EM_SERVER_REQUEST = 0,
        EM_SERVER_RELOAD = 1,
        EM_START = 2,
        EM_NORMAL = 3,
        EM_SELECT_FACILITY = 4,
        EM_PUT_FACILITY = 5,
        EM_MOVE_FACILITY = 6,
        EM_QUEST = 7,
        EM_MENU = 8,
        EM_EMPLOY_COMMANDER = 9,
        EM_CONFIRM_WINDOW = 10,
        EM_OPEN_AREA_MENU = 11,
        EM_BIRDVIEW_CAMERA = 12,
        EM_EXTERNAL_TRANSFER = 13,
        EM_ERROR = 14,
        EM_MAX = 15,
        // エラー後の戻り先(Updateに専用の処理は無く、通常モードに戻る).
        EM_BUILD = EM_NORMAL,
        /// <summary>
        /// These names share the value 3, so any comparison or switch case against EM_NORMAL also
        /// matches them.
        /// </summary>
        EM_DESTROY = EM_NORMAL,
        EM_WAIT_ERROR = EM_NORMAL,
        GOTO_HOME = EM_NORMAL,
    }

    //! サブモード
    public enum EXEC_SUB_MODE : byte
    {
        /// <summary>
        /// ESM_INFO_TIME is the only sub mode that SetSubMode enters without erasing the UI
        /// currently displayed by SimUI.
        /// </summary>
        ESM_NORMAL = 0,
        ESM_FACILITY_WINDOW = 1,
        ESM_FACILITY_DETAIL_WINDOW = 2,
        ESM_INFO_TIME = 3,
        ESM_CONFIRM_WINDOW = 4,
        ESM_MAX = 5,
    }

    //! チュートリアル矢印の最大数
    private const int TUTORIAL_ARROW_MAX = 3;

    //! フレームUI
    public SimUI FrameUI
    {
        get
        {
            return m_SimUI;
        }
    }

    //! エラー前のモード
    public EXEC_MODE BeforeErrorMode
    {
        set
        {
            // Lets a caller choose the mode that Update restores once the error dialog is
            // acknowledged. DisplayErrorDialog overwrites this value unless its ret_mode is
            // EM_ERROR.
            m_BeforeErrorMode = value;
        }
    }

    //! 実行モード
    public EXEC_MODE Mode
    {
        get
        {
            return m_Mode;
        }
        set
        {
            // Decides camera control per target mode. Quest and external transfer also suppress
            // touch input and facility processing, and entering normal mode lifts that suppression
            // again.
            switch (value)
            {
            case EXEC_MODE.EM_NORMAL:
                m_Camera.Control = true;
                EndReduceProcess();
                break;
            case EXEC_MODE.EM_EXTERNAL_TRANSFER:
            case EXEC_MODE.EM_QUEST:
                m_Camera.Control = false;
                StartReduceProcess();
                break;
            case EXEC_MODE.EM_BIRDVIEW_CAMERA:
                m_Camera.Control = true;
                break;
            default:
                m_Camera.Control = false;
                break;
            }
            // The sub mode is reset only on a real change, so setting the same mode again keeps
            // any open facility window.
            if (m_Mode != value)
            {
                SetSubMode(EXEC_SUB_MODE.ESM_NORMAL, null);
            }
            if (value == EXEC_MODE.EM_ERROR)
            {
                // Records the mode being left so Update can return to it. Entering EM_ERROR while
                // already in it records EM_ERROR itself, so the return target must then come from
                // DisplayErrorDialog's ret_mode or from BeforeErrorMode.
                m_BeforeErrorMode = m_Mode;
            }
            // Runs before m_Mode is updated so the tutorial check can see both the old and the new
            // mode.
            CheckTutorialMode(m_Mode, value);
            m_Mode = value;
        }
    }

    //! モード設定
    public static void SetMode(EXEC_MODE mode)
    {
        // Looks up the scene instance each call. When no City exists the request is silently
        // ignored.
        City city = UnityEngine.Object.FindObjectOfType(typeof(City)) as City;
        if (city)
        {
            city.Mode = mode;
        }
    }

    //! 通常モードへ
    public static void SetNormalMode()
    {
        SetMode(EXEC_MODE.EM_NORMAL);
    }

    //! クエストモードへ
    public static bool SetQuestMode()
    {
        City city = UnityEngine.Object.FindObjectOfType(typeof(City)) as City;
        if (city == null)
        {
            return false;
        }
        // Switches only from normal mode. Callers use the bool to tell whether the quest mode was
        // actually entered.
        if (city.Mode == EXEC_MODE.EM_NORMAL)
        {
            city.Mode = EXEC_MODE.EM_QUEST;
            return true;
        }
        return false;
    }

    //! 外部遷移モードへ
    public static void SetExternalTransferMode()
    {
        SetMode(EXEC_MODE.EM_EXTERNAL_TRANSFER);
    }

    //! サブモード
    public EXEC_SUB_MODE SubMode
    {
        get
        {
            return m_SubMode;
        }
    }

    //! サブモード設定
    public void SetSubMode(EXEC_SUB_MODE mode, GameObject go = null)
    {
        // The sub mode owns the object passed in and destroys it when the sub mode is replaced. A
        // caller must not keep using the previous object afterwards.
        if (m_SubGameObject != null)
        {
            Destroy(m_SubGameObject);
            m_SubGameObject = null;
        }
        m_SubGameObject = go;
        if (mode != EXEC_SUB_MODE.ESM_INFO_TIME && m_SimUI != null)
        {
            m_SimUI.EraseDisplayedUI();
        }
        m_SubMode = mode;
        // Starts a half-second cooldown. While it is positive, Update skips tap handling in normal
        // mode, so the tap that opened a window cannot also act on the city behind it.
        m_SubModeChangeDisableCount = 0.5f;
    }

    //! 拡張エリア番号
    public int ExtendAreaNo
    {
        get
        {
            return m_ExtendAreaNo;
        }
        set
        {
            // -2 clears the selection without restoring the previous area's material. The blink
            // coroutine uses this, and any other caller that must not touch the material can too.
            if (value == -2)
            {
                m_ExtendAreaNo = -1;
                return;
            }
            // Only a positive previous number is set back to the dark material. Area 0 is never
            // darkened here.
            if (m_ExtendAreaNo > 0)
            {
                m_Area.Ground.SetGroundMaterial(m_ExtendAreaNo, CityFacility.MATERIAL_TYPE.MT_DARK, false);
            }
            m_ExtendAreaNo = value;
        }
    }

    //! 再読み込み要求
    public static void Reload()
    {
        City city = UnityEngine.Object.FindObjectOfType(typeof(City)) as City;
        if (city)
        {
            // Only sets a flag. Update sends the reload request on the next frame in which the
            // mode is EM_NORMAL.
            city.m_ReloadFlag = true;
        }
    }

    //! フィールドマップタイプ
    public static int FieldmapType
    {
        get
        {
            return m_FieldmapType;
        }
    }

    //! フィールド名
    public static string FieldName
    {
        get
        {
            return m_FieldName;
        }
    }

    //! 城LV
    public static short CastleLevel
    {
        get
        {
            return m_CastleLevel;
        }
    }

    //! 大学LV
    public static short UniversityLevel
    {
        get
        {
            return m_UniversityLevel;
        }
    }

    //! 利用可能かIDで判定
    public static bool IsBuild(int id)
    {
        // Compares the static levels from the last server load with the tile type's requirements.
        // For example, castle 3 and university 1 against a tile needing castle 2 and university 2
        // gives false, because the university requirement fails.
        CityTileDataBase.Type tile_type = AppGlobal.GetCityTileType(id);
        if (m_CastleLevel >= tile_type.castle_lev && m_UniversityLevel >= tile_type.university_lev)
        {
            return true;
        }
        return false;
    }

    //! 建設可否取得
    public BUILD_STATUS GetBuildStatus(bool level_up = false, CityFacility.Data item = null)
    {
        // While the reserve count is below the free limit, building is always allowed without CP.
        if (UIInfoTimeFacility.BuildReserve < m_BuildReserveFreeMax)
        {
            return BUILD_STATUS.OK;
        }
        bool need_reserve = false;
        // Building also needs a reserve slot when the number of builds in progress has reached the
        // simultaneous limit.
        if (UIInfoTimeFacility.BuildNow >= m_BuildSametimeMax)
        {
            need_reserve = true;
        }
        // A level-up of a tile that already has a build task queued must go through the reserve.
        // item must be non-null whenever level_up is true.
        if (level_up && UIInfoTimeFacility.GetTaskBuildNumber(item.m_Position[0], item.m_Position[1]) != 0)
        {
            need_reserve = true;
        }
        if (need_reserve)
        {
            // CP slots extend the free ones. For example, with free 1, CP 2, reserve 2 and one
            // build running against a limit of 1, 2 < 3 gives OK_USE_CP, while a reserve of 3
            // gives NG.
            if (UIInfoTimeFacility.BuildReserve < m_BuildReserveFreeMax + m_BuildReserveCpMax)
            {
                return BUILD_STATUS.OK_USE_CP;
            }
            return BUILD_STATUS.NG;
        }
        return BUILD_STATUS.OK;
    }
  
    //! チュートリアルモード
    public int TutorialMode
    {
        get
        {
            return m_TutorialMode;
        }
    }
    //! チュートリアルパラメータ
    public int TutorialValue
    {
        get
        {
            return m_TutorialValue;
        }
    }
    //! 戦況回復補正
    public CitySupportBonus SupportBonus
    {
        get
        {
            return m_SupportBonus;
        }
    }
    //! 都市情報
    public SIM_GotoCityData TownData
    {
        get
        {
            return m_TownData;
        }
    }

    //! カメラ
    public CityCamera   m_Camera;
    //! 単行テキストプレハブ
    public GameObject   m_OneLineText256x32Prefab;
    //! 生成タイプ
    public CHIP_SETTING_TYPE m_CreateType;

    private CityArea m_Area;
    private CityFacility m_Facility;
    private CityMoveChip m_MoveChip;
    private SimUI m_SimUI;
    private AsyncOperation m_AsyncOperationSimUI;
    /// <summary>
    /// Ensures the unread observer is started only once, on the first normal-mode frame after it
    /// reports ready.
    /// </summary>
    private bool m_isNakamapChecked;
    /// <summary>
    /// Holds the res_code of the last error until Update acts on it after the dialog closes.
    /// </summary>
    private int m_LastErrorCode;
    private EXEC_MODE m_Mode;
    private EXEC_MODE m_BeforeErrorMode;
    private EXEC_SUB_MODE m_SubMode;
    private GameObject m_SubGameObject;
    /// <summary>
    /// Seconds left before taps in normal mode are accepted again. It is set by SetSubMode and
    /// counted down in Update.
    /// </summary>
    private float m_SubModeChangeDisableCount;
    /// <summary>
    /// Phase, in radians, of the blink on the selected extension area.
    /// </summary>
    private float m_ExtendAreaBlink;
    private bool m_ReloadFlag;
    /// <summary>
    /// These statics are shared by all instances and survive between scene loads. They are
    /// refreshed in SetServerData.
    /// </summary>
    private static int m_FieldmapType;
    private static string m_FieldName;
    private static short m_CastleLevel;
    private static short m_UniversityLevel;
    /// <summary>
    /// Build limits from the server that GetBuildStatus reads. They are narrowed to byte, so values
    /// above 255 wrap.
    /// </summary>
    private byte m_BuildSametimeMax;
    private byte m_BuildReserveFreeMax;
    private byte m_BuildReserveCpMax;
    private int m_TutorialMode;
    private int m_TutorialValue;
    private GameObject[] m_TutorialArrow;
    private Vector3[] m_TutorialArrowPosition;
    /// <summary>
    /// Bit i set means arrow i follows the world position in m_TutorialArrowPosition[i] during
    /// LateUpdate.
    /// </summary>
    private int m_TutorialArrowUsePosition;
    private CitySupportBonus m_SupportBonus;
    private SIM_GotoCityData m_TownData;
    /// <summary>
    /// -1 means no extension area is selected. Any other value makes Update blink that area.
    /// </summary>
    private int m_ExtendAreaNo = -1;
    /// <summary>
    /// Facilities whose touch request is still pending, in request order. TileTouch_dlgt pairs each
    /// response with the oldest entry.
    /// </summary>
    private Queue<CityFacility.Data> m_TouchFacilities = new Queue<CityFacility.Data>();

    private void Awake()
    {
        // Shows the indicator and a black fade until SetServerData finishes building the city.
        SimIndicator.Start(false);
        FadeManager.SetBlack();
        m_Area = GetComponent<CityArea>();
        m_Facility = GetComponent<CityFacility>();
        m_MoveChip = GetComponent<CityMoveChip>();
        m_Facility.m_HumanManager.gameObject.SetActive(false);
        // Moves the camera far below the city so nothing is visible before the server data is
        // applied. SetServerData moves it back to the origin.
        m_Camera.gameObject.transform.position = new Vector3(0f, -10000f, 0f);
        m_SupportBonus = new CitySupportBonus();
        BGMManager.Play(BGMManager.RequestID.BGM_010);
        // The shared UI scene loads in parallel. SetServerData yields on this operation before
        // looking up the SimUI object.
        m_AsyncOperationSimUI = Application.LoadLevelAdditiveAsync("UICommon");
    }

    private IEnumerator Start()
    {
        // Update stays off until SetServerData enables the component at its end.
        enabled = false;
        // If a prefetch was started, the coroutine waits for it to finish and uses its result
        // instead of sending a new request. The prefetch state is reset so the next city load
        // starts from IDLE.
        if (CCityPrefetch.s_Mode != CCityPrefetch.EXEC_MODE.IDLE)
        {
            while (CCityPrefetch.s_Mode != CCityPrefetch.EXEC_MODE.DONE)
            {
                yield return null;
            }
            SimGotoCityResponse resp = CCityPrefetch.s_Result;
            CCityPrefetch.ERROR_MODE err = CCityPrefetch.s_LatestError;
            CCityPrefetch.Reset();
            if (err == CCityPrefetch.ERROR_MODE.NONE)
            {
                yield return StartCoroutine(SetServerData(resp));
            }
            else
            {
                DisplayErrorDialog(resp, false, EXEC_MODE.EM_ERROR);
            }
        }
        else
        {
            ServerWebAccessMain.Wakeup();
            ServerWebRequest req = SimGotoCity.callDelegate(true, new ServerWebRequest.ResponseDelegate(GotoCityRequest_dlgt), AppGlobal.fieldID);
            ServerWebAccessMain.Request(req);
        }
        // Waits for the city build and every startup popup to finish.
        while (Mode != EXEC_MODE.EM_NORMAL)
        {
            yield return null;
        }
        // Arriving from a march pre-selects the target area and opens the area-opening flow for
        // it.
        AppGlobal.UnitToFieldMarchInfo march_info = AppGlobal.unitToFieldMarchInfo;
        if (march_info != null)
        {
            StartCoroutine(SetExtendAreaNo(march_info.type));
            ChangeOpenAreaMode(march_info);
        }
    }

    private void OnDestroy()
    {
        // Resets the audio listening position that LateUpdate moves every frame.
        BGMManager.SetListeningPosition(Vector3.zero);
    }

    //! 都市情報取得レスポンス
    private CIResponse GotoCityRequest_dlgt(ServerWebRequest req)
    {
        SimGotoCityResponse resp = new SimGotoCityResponse();
        // A transport failure goes straight to EM_ERROR without a dialog text or error code.
        if (req.isDone && req.error == null)
        {
            resp.Parse(req.stReturn);
            if (resp.res_code == 0)
            {
                // During a reload the response must belong to the field currently shown. A
                // different field is turned into error 10203, which Update answers after the
                // dialog by jumping back to this field through the map button.
                if (Mode == EXEC_MODE.EM_SERVER_RELOAD && AppGlobal.fieldID != resp.m_gotoCityData.field_id)
                {
                    resp.res_code = 10203;
                    resp.error = MLTable.GetString(374);
                    DisplayErrorDialog(resp, false, EXEC_MODE.EM_ERROR);
                }
                else
                {
                    StartCoroutine(SetServerData(resp));
                }
            }
            else
            {
                DisplayErrorDialog(resp, false, EXEC_MODE.EM_ERROR);
            }
        }
        else
        {
            Mode = EXEC_MODE.EM_ERROR;
        }
        return resp;
    }

    //! タイルタッチレスポンス
    private CIResponse TileTouch_dlgt(ServerWebRequest req)
    {
        SimCityTileTouch.Response resp = new SimCityTileTouch.Response();
        // On success the touch result may carry a supply-station reward. It is reported in a
        // window whose OK button calls WaitTouchAndCloseWindow.
        if (req.isDone && req.error == null)
        {
            resp.Parse(req.stReturn);
            if (resp.res_code == 0)
            {
                if (resp.m_SupplyStation != null)
                {
                    // Chooses message 194 when overrun_num is positive and 193 otherwise, then
                    // fills in the item name and count placeholders.
                    ushort message_id = resp.m_SupplyStation.overrun_num > 0 ? (ushort)194 : (ushort)193;
                    string message = MLTable.GetString(message_id);
                    message = message.Replace("[ITEM_01]", StatusUtil.GetItemName(resp.m_SupplyStation.item_id));
                    message = message.Replace("[ITEM_COUNT_01]", resp.m_SupplyStation.num.ToString());
                    m_SimUI.m_SimWindow.Open(message, GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK, false);
                    m_SimUI.m_SimWindow.SetOkButtonMethodToInvoke(this, "WaitTouchAndCloseWindow");
                }
                // Dequeued only on a successful response, which stamps the next allowed touch time
                // on that facility.
                CityFacility.Data item = m_TouchFacilities.Dequeue();
                if (item != null)
                {
                    item.m_TouchEnableTime = resp.m_NextTouchTime;
                }
            }
            else
            {
                DisplayErrorDialog(resp, false, EXEC_MODE.EM_ERROR);
            }
        }
        else
        {
            Mode = EXEC_MODE.EM_ERROR;
        }
        return resp;
    }

    private void WaitTouchAndCloseWindow()
    {
        // Invoked by name from the OK button of the supply window. It closes the window and
        // returns to normal mode.
        m_SimUI.m_SimWindow.Close();
        SetNormalMode();
    }

    //! エラーダイアログ表示
    public void DisplayErrorDialog(CIResponse err_resp, EXEC_MODE ret_mode)
    {
        DisplayErrorDialog(err_resp, false, ret_mode);
    }

    //! エラーダイアログ表示
    public void DisplayErrorDialog(CIResponse err_resp, bool display = false, EXEC_MODE ret_mode = EXEC_MODE.EM_ERROR)
    {
        // Clears the fade so the dialog, or the error state, is visible even during loading.
        FadeManager.SetClear();
        // With display false no dialog is opened here. EM_ERROR then waits in Update for whatever
        // dialog the ErrorDialog system reports.
        if (display)
        {
            ErrorDialog.Context context;
            context.fatal = false;
            context.text = err_resp.error;
            context.buttonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
            ErrorDialog.SetDialog(context);
        }
        m_LastErrorCode = err_resp.res_code;
        // The Mode setter first stores the previous mode as the return target. The next step
        // replaces it with ret_mode unless that is EM_ERROR.
        Mode = EXEC_MODE.EM_ERROR;
        if (ret_mode != EXEC_MODE.EM_ERROR)
        {
            m_BeforeErrorMode = ret_mode;
        }
    }

    //! サーバーデータ反映
    private IEnumerator SetServerData(SimGotoCityResponse resp)
    {
        // Copies server-wide values first. For a first load it also starts loading the ground
        // before waiting for the UI scene.
        m_TownData = resp.m_gotoCityData;
        ServerWebAccessMain.ServerTime = resp.m_gotoCityData.server_tm;
        ServerWebAccessMain.ReloadTime = resp.m_gotoCityData.reload_time;
        ServerWebAccessMain.AdjustRTC(resp.m_gotoCityData.server_tm);
        AppGlobal.fieldID = resp.m_gotoCityData.field_id;
        m_FieldName = resp.m_gotoCityData.field_name;
        m_FieldmapType = resp.m_gotoCityData.field_type;
        // Only field type 2 uses the per-area lock checks in CheckTap and the extra material setup
        // below.
        CityAreaEx.IsValid = FieldmapType == 2;
        // A reload reuses the ground that is already loaded.
        if (Mode != EXEC_MODE.EM_SERVER_RELOAD)
        {
            StartCoroutine(m_Area.LoadGroundAndSetting(resp.m_gotoCityData.field_type, resp.m_gotoCityData.valid_size, resp.m_gotoCityData.lev, resp.m_gotoCityData.vari));
        }
        m_BuildSametimeMax = (byte)resp.m_gotoCityData.build_sametime;
        m_BuildReserveFreeMax = (byte)resp.m_gotoCityData.build_reserve_free;
        m_BuildReserveCpMax = (byte)resp.m_gotoCityData.build_reserve_cp;
        m_CastleLevel = (short)resp.m_gotoCityData.castle_tile_level;
        m_UniversityLevel = (short)resp.m_gotoCityData.university_tile_level;
        m_TutorialMode = resp.m_gotoCityData.tutorial_mode;
        m_TutorialValue = resp.m_gotoCityData.tutorial_val;
        m_Facility.SetWorkersHouseBoost(resp.m_gotoCityData.workers_house_boost);
        // Cleared once passed on, so the response no longer holds this data.
        resp.m_gotoCityData.workers_house_boost = null;
        // Waits for the additive UICommon load, then one more frame before looking up the SimUI
        // object.
        yield return m_AsyncOperationSimUI;
        yield return null;
        m_SimUI = GameObject.Find("SimUI").GetComponent<SimUI>();
        TouchManager.SetRayCamera(m_SimUI.m_Camera);
        m_SimUI.SetResourceData(resp.m_gotoCityData.res);
        m_SimUI.SetSupportData(resp.m_gotoCityData.support);
        m_SupportBonus.Set(resp.m_gotoCityData);
        m_SimUI.SetNews(resp.m_gotoCityData.news);
        UIMenuR menu_r = m_SimUI.m_Menu[3].GetComponent<UIMenuR>();
        // The task lists are cleared and then rebuilt from the static task arrays.
        // GetTaskBuildNumber and similar lookups read those arrays, so they must be assigned
        // before the facilities below.
        menu_r.m_TimeFacilityScript.ClearTaskAll();
        UIInfoTimeFacility.m_TaskBuild = resp.m_gotoCityData.task_build;
        UIInfoTimeFacility.m_TaskDestroy = resp.m_gotoCityData.task_destroy;
        menu_r.m_TimeFacilityScript.SetCityTask();
        menu_r.m_TimeMonsterScript.ClearTaskAll();
        UIInfoTimeMonster.m_TaskCreate = resp.m_gotoCityData.task_create;
        UIInfoTimeMonster.m_TaskSortie = resp.m_gotoCityData.task_sortie;
        UIInfoTimeMonster.m_TaskReturn = resp.m_gotoCityData.task_return;
        menu_r.m_TimeMonsterScript.SetCityTask();
        menu_r.m_BaseListScript.ClearTaskAll();
        menu_r.m_BaseListScript.SetOtherTask(resp.m_gotoCityData.other_town_task);
        CityFacility.SetTileTypeCount(resp.m_gotoCityData.tile_type_count);
        m_Area.SetRoadEnable(resp.m_gotoCityData.road.road_enable);
        // Facilities can only be placed once the ground has finished loading.
        while (!m_Area.IsLoaded)
        {
            yield return null;
        }
        StartCoroutine(m_SimUI.SetQuestData(resp.m_gotoCityData.quest, resp.m_gotoCityData.skit));
        GameObject kingmode_camera = null;
        if (Mode != EXEC_MODE.EM_SERVER_RELOAD)
        {
            if (FieldmapType == 2)
            {
                m_Area.Ground.InitializeGroundMaterialAll();
            }
            // In the king-mode tutorial a dedicated animated camera replaces the normal one. Its
            // animation is awaited at the end of this coroutine.
            if (AppGlobal.m_is_tutrial_king_mode)
            {
                kingmode_camera = Instantiate(ResourceManager.Load("SIM/City/Prefabs/CityKingModeCamera")) as GameObject;
                SceneManager.AppendSceneRoot(kingmode_camera);
                m_Camera.gameObject.SetActive(false);
            }
            // Brings the camera back from its hidden position before fading in.
            m_Camera.gameObject.transform.position = Vector3.zero;
            FadeManager.BlackIn(0.2f);
            // Accumulates real time across iterations and yields after about 33 ms of work, so a
            // large city is built over several frames instead of stalling one.
            float prevTime = Time.realtimeSinceStartup;
            float totalTime = 0f;
            // Tiles are processed from last to first.
            for (int i = resp.m_gotoCityData.tiles.Length - 1; i >= 0; i--)
            {
                SIM_CityTileData tile = resp.m_gotoCityData.tiles[i];
                CityTileDataBase.Type tile_type = AppGlobal.GetCityTileType(tile.tile);
                // Category-3 tiles with id 5000, 5010 or 5020 select castle type 0, 1 or 2. That
                // type loads the wall and sets the base point for the human manager.
                if (tile_type.category == 3)
                {
                    int castle_type = -1;
                    switch (tile.tile)
                    {
                    case 5000:
                        castle_type = 0;
                        break;
                    case 5010:
                        castle_type = 1;
                        break;
                    case 5020:
                        castle_type = 2;
                        break;
                    }
                    if (castle_type != -1)
                    {
                        m_Area.LoadCastleWall(castle_type);
                        m_Facility.m_HumanManager.SetCastleBasePoint(castle_type);
                    }
                }
                // Tiles that AddFacility refuses, or that return no data, are skipped without
                // further setup.
                if (!m_Area.AddFacility(tile.x, tile.y, tile.tile, tile.lev, false))
                {
                    continue;
                }
                CityFacility.Data item = m_Area.GetFacility(tile.x, tile.y);
                if (item == null)
                {
                    continue;
                }
                // A tile with a pending build task shows the build model. The status is EX_BUILD
                // when the level is already at lev_max, and LEVEL_UP otherwise.
                if (UIInfoTimeFacility.GetTaskBuildNumber(tile.x, tile.y) > 0)
                {
                    item.m_Status = item.m_Level == tile_type.lev_max ? CityFacility.STATUS.STATUS_EX_BUILD : CityFacility.STATUS.STATUS_LEVEL_UP;
                    m_Facility.ChangeModel(item, true);
                }
                item.m_UniqueId = tile.uniq;
                item.m_TouchEnableTime = tile.t1;
                item.m_TouchFullTime = tile.t2;
                item.m_Item = (byte)tile.item;
                if (FieldmapType == 2)
                {
                    m_Facility.InitializeMaterial(item);
                }
                // The king-mode tutorial builds everything in one frame so its camera animation
                // starts on a complete city.
                if (!AppGlobal.m_is_tutrial_king_mode)
                {
                    float now = Time.realtimeSinceStartup;
                    totalTime += now - prevTime;
                    prevTime = now;
                    if (totalTime >= 0.033f)
                    {
                        yield return null;
                        totalTime = 0f;
                        prevTime = Time.realtimeSinceStartup;
                    }
                }
            }
            // A build task at a position with no facility yet gets a level-0 placeholder, so the
            // construction site appears.
            if (UIInfoTimeFacility.m_TaskBuild != null)
            {
                for (int i = 0; i < UIInfoTimeFacility.m_TaskBuild.Length; i++)
                {
                    SIM_CityTaskBuild build = UIInfoTimeFacility.m_TaskBuild[i];
                    CityFacility.Data item = m_Area.GetFacility(build.tx, build.ty);
                    if (item != null)
                    {
                        continue;
                    }
                    m_Area.AddFacility(build.tx, build.ty, build.tile, 0, true);
                }
            }
            for (int zz = 0; zz < 64; zz++)
            {
                for (int xx = 0; xx < 64; xx++)
                {
                    // Each row is a 64-bit mask with x = 0 in the most significant bit. For
                    // example, roads[3] = 0xC000000000000000 places road tile 10000 at (0,3) and
                    // (1,3).
                    if ((resp.m_gotoCityData.road.roads[zz] & (0x8000000000000000ul >> xx)) == 0ul)
                    {
                        continue;
                    }
                    m_Area.AddFacility(xx, zz, 10000, 1, false);
                }
            }
            // Road patterns are computed after every facility and road exists, because a pattern
            // depends on its neighbours.
            foreach (CityFacility.Data item in m_Facility.DataList)
            {
                m_Area.SetRoadPattern(item.m_Position[0], item.m_Position[1], CityFacility.ROAD_CONNECT_DIRECTION.RCD_NONE);
                if (!AppGlobal.m_is_tutrial_king_mode)
                {
                    float now = Time.realtimeSinceStartup;
                    totalTime += now - prevTime;
                    prevTime = now;
                    if (totalTime >= 0.033f)
                    {
                        yield return null;
                        totalTime = 0f;
                        prevTime = Time.realtimeSinceStartup;
                    }
                }
            }
            // Called directly so pending facility updates take effect before the city is shown.
            m_Facility.LateUpdate();
        }
        else
        {
            // A reload updates existing facility data in place. Tiles with id 0 or 100 and
            // positions without a facility are left alone.
            for (int i = 0; i < resp.m_gotoCityData.tiles.Length; i++)
            {
                SIM_CityTileData tile = resp.m_gotoCityData.tiles[i];
                if (tile.tile == 0 || tile.tile == 100)
                {
                    continue;
                }
                CityFacility.Data item = m_Area.GetFacility(tile.x, tile.y);
                if (item == null)
                {
                    continue;
                }
                item.m_Id = (short)tile.tile;
                item.m_Level = (short)tile.lev;
                item.m_UniqueId = tile.uniq;
                item.m_TouchEnableTime = tile.t1;
                item.m_TouchFullTime = tile.t2;
                // Reconciles build states with the refreshed task list. A finished task returns
                // the facility to normal, and a finished extended build is also re-added with its
                // new chip size. A queued task that is not yet executing only loses its build
                // effect; an executing task keeps the build model.
                switch (item.m_Status)
                {
                case CityFacility.STATUS.STATUS_LEVEL_UP:
                case CityFacility.STATUS.STATUS_EX_BUILD:
                    if (UIInfoTimeFacility.GetTaskBuildNumber(tile.x, tile.y) == 0)
                    {
                        if (item.m_Status == CityFacility.STATUS.STATUS_EX_BUILD)
                        {
                            m_Area.DeleteFacility(item);
                            CityTileDataBase.Type tile_type = AppGlobal.GetCityTileType(tile.tile);
                            item.m_ChipSize = (short)tile_type.size_w;
                            m_Area.AddFacility(item, item.m_Position[0], item.m_Position[1]);
                        }
                        item.m_Status = CityFacility.STATUS.STATUS_NORMAL;
                        m_Facility.ChangeModel(item, false);
                    }
                    else if (UIInfoTimeFacility.GetTaskBuildExecNumber(tile.x, tile.y) == 0)
                    {
                        m_Facility.DestroyBuildEffect(item);
                    }
                    else
                    {
                        m_Facility.ChangeModel(item, true);
                    }
                    break;
                }
                // Battle facilities above level 0 have their particle emission switched off after
                // a reload.
                if (item.m_TileType.is_battle != 0 && item.m_Level != 0)
                {
                    foreach (ParticleSystem ps in item.m_Object.GetComponentsInChildren<ParticleSystem>())
                    {
                        ps.enableEmission = false;
                    }
                }
            }
            // Removal is collected first because the list is being enumerated. Destroy-status
            // facilities whose destroy task is gone, and level-0 placeholders whose build task is
            // gone, are dropped.
            List<CityFacility.Data> remove_list = new List<CityFacility.Data>();
            foreach (CityFacility.Data item in m_Facility.DataList)
            {
                if (item.m_Status == CityFacility.STATUS.STATUS_DESTROY && UIInfoTimeFacility.GetDestroyTask(item.m_Position[0], item.m_Position[1]) == null)
                {
                    remove_list.Add(item);
                }
                else if (item.m_Status == CityFacility.STATUS.STATUS_LEVEL_UP && item.m_Level == 0 && UIInfoTimeFacility.GetTaskBuildNumber(item.m_Position[0], item.m_Position[1]) == 0)
                {
                    remove_list.Add(item);
                }
            }
            foreach (CityFacility.Data item in remove_list)
            {
                m_Area.DeleteFacility(item);
                m_Facility.Remove(item);
            }
        }
        // Cleared so the response no longer holds the tile array.
        resp.m_gotoCityData.tiles = null;
        m_Facility.m_HumanManager.InitializeAppearPoint();
        SimIndicator.Stop();
        if (!AppGlobal.m_is_tutrial_king_mode && !NakamapObserver.IsReady())
        {
            NakamapObserver.Initialize();
        }
        yield return null;
        // EM_START disables camera control while the startup popups run one after another. Each
        // popup is awaited until its object is destroyed.
        Mode = EXEC_MODE.EM_START;
        if (resp.m_gotoCityData.popup_message_list != null)
        {
            yield return StartCoroutine(DisplayPopup(resp.m_gotoCityData.popup_message_list));
        }
        // Only one alliance prompt is shown: the recommendation takes priority over an invitation.
        if (resp.m_gotoCityData.recommend_alliance != null)
        {
            GameObject ra_go = Instantiate(ResourceManager.Load("SIM/City/Prefabs/RecommendAlliance")) as GameObject;
            SceneManager.AppendSceneRoot(ra_go);
            ra_go.GetComponent<RecommendAllianceApp>().SetData(resp.m_gotoCityData.recommend_alliance);
            while (ra_go != null)
            {
                yield return null;
            }
        }
        else if (resp.m_gotoCityData.invite_alliance != null)
        {
            GameObject ra_go = Instantiate(ResourceManager.Load("SIM/City/Prefabs/InvitationAlliance")) as GameObject;
            SceneManager.AppendSceneRoot(ra_go);
            ra_go.GetComponent<InvitationAllianceApp>().SetData(resp.m_gotoCityData.invite_alliance);
            while (ra_go != null)
            {
                yield return null;
            }
        }
        if (resp.m_gotoCityData.commander_employment != null && resp.m_gotoCityData.commander_employment.Length > 0)
        {
            GameObject ra_go = Instantiate(ResourceManager.Load("SIM/City/Prefabs/DebrisCommander")) as GameObject;
            SceneManager.AppendSceneRoot(ra_go);
            ra_go.GetComponent<DebrisCommanderApp>().Init(resp.m_gotoCityData.commander_employment);
            while (ra_go != null)
            {
                yield return null;
            }
        }
        if (resp.m_gotoCityData.feed != null)
        {
            GameObject feed_go = Instantiate(ResourceManager.Load("SIM/City/Prefabs/FeedWindow")) as GameObject;
            SceneManager.AppendSceneRoot(feed_go);
            while (feed_go != null)
            {
                yield return null;
            }
        }
        if (resp.m_gotoCityData.officer_message != null)
        {
            GameObject of_go = Instantiate(ResourceManager.Load("SIM/City/Prefabs/OfficerFinishWindow")) as GameObject;
            SceneManager.AppendSceneRoot(of_go);
            of_go.GetComponent<OfficerFinishWindowScript>().Init(resp.m_gotoCityData.officer_message);
            while (of_go != null)
            {
                yield return null;
            }
        }
        // In the king-mode tutorial, normal mode starts only after the camera animation ends. The
        // quest box is then opened if a QuestCatalogScript exists.
        if (AppGlobal.m_is_tutrial_king_mode)
        {
            yield return null;
            StartReduceProcess();
            while (kingmode_camera.GetComponent<Animation>().isPlaying)
            {
                yield return null;
            }
            Mode = EXEC_MODE.EM_NORMAL;
            QuestCatalogScript quest_script = UnityEngine.Object.FindObjectOfType(typeof(QuestCatalogScript)) as QuestCatalogScript;
            if (quest_script)
            {
                quest_script.TapBox();
            }
        }
        else
        {
            Mode = EXEC_MODE.EM_NORMAL;
        }
        // The human manager, inactive since Awake, is switched on, and Update resumes with the
        // component.
        m_Facility.m_HumanManager.gameObject.SetActive(true);
        enabled = true;
    }

    //! ポップアップ表示
    private IEnumerator DisplayPopup(SIM_PopupMessageList[] popup_message_list)
    {
        if (popup_message_list == null)
        {
            yield break;
        }
        // Blocks input while the popups are shown. It is released 0.2 s after the last one closes.
        m_SimUI.SetInvalidInputSecond(-1f, false, -4f);
        foreach (SIM_PopupMessageList popup in popup_message_list)
        {
            // Monster or commander popups use the card window. All other popups use the text
            // window, which is destroyed once its status leaves NONE.
            if (popup.monster != null || popup.commander != null)
            {
                GameObject card_window = Instantiate(ResourceManager.Load("SIM/InfoWindow/Prefabs/InfoWindowCard")) as GameObject;
                SceneManager.AppendSceneRoot(card_window);
                card_window.GetComponent<InfoWindowCardScript>().Init(popup);
                while (card_window != null)
                {
                    yield return null;
                }
            }
            else
            {
                GameObject OuterUI = Instantiate(ResourceManager.Load("SIM/InfoWindow/Prefabs/InfoWindow")) as GameObject;
                if (OuterUI == null)
                {
                    continue;
                }
                SceneManager.AppendSceneRoot(OuterUI);
                OuterUI.transform.position = new Vector3(0f, 0f, -5f);
                OuterUI.GetComponentInChildren<InfoWindowScript>().Init(popup.msg1, popup.msg2, popup.msg3, false);
                PoleGenericWindowScript window = OuterUI.GetComponent<PoleGenericWindowScript>();
                while (window.Status == PoleGenericWindowScript.STATUS.NONE)
                {
                    yield return null;
                }
                Destroy(OuterUI);
            }
            // Short gap between consecutive popups.
            yield return new WaitForSeconds(0.2f);
        }
        m_SimUI.SetInvalidInputSecond(0.2f, false, -1.5f);
    }

    private void Update()
    {
        Color color = default(Color);
        bool tapped_outside = false;
        switch (Mode)
        {
        case EXEC_MODE.EM_NORMAL:
            // Starts unread observation once, on the first normal frame after the observer reports
            // ready.
            if (!m_isNakamapChecked && NakamapObserver.IsReady())
            {
                NakamapObserver.StartUnreadObserve(new NakamapObserver.UnreadCheckDelegate(nakamapUnreadCheck_cb));
                m_isNakamapChecked = true;
            }
            // During the sub-mode cooldown, taps are ignored.
            if (m_SubModeChangeDisableCount > 0f)
            {
                break;
            }
            // Only a single tap that is not part of a scroll is treated as a tap on the city.
            if (!TouchManager.IsScrolling() && TouchManager.IsSingleTap())
            {
                tapped_outside = CheckTap();
            }
            break;
        case EXEC_MODE.EM_ERROR:
            // Waits for the dialog to be acknowledged with OK. Error codes 10200 and 10203
            // additionally jump to the current field through the map button before the previous
            // mode is restored.
            if (ErrorDialog.GetLastStatus() == ErrorDialog.EndStatus.OK)
            {
                switch (m_LastErrorCode)
                {
                case 10200:
                case 10203:
                    AppGlobal.fieldJumpID = AppGlobal.fieldID;
                    m_SimUI.Common.PushMapButton();
                    break;
                }
                m_LastErrorCode = 0;
                Mode = m_BeforeErrorMode;
            }
            break;
        }
        // A tap that did not land on the city clears the area selection, restoring its material
        // through the ExtendAreaNo setter.
        if (tapped_outside)
        {
            ExtendAreaNo = -1;
        }
        if (ExtendAreaNo != -1)
        {
            GameObject ground = m_Area.Ground.GetGroundObject(ExtendAreaNo);
            // Brightness swings between 0.5 and 1.0 while alpha is kept. For example, a phase of
            // π/2 gives 1.0 and 3π/2 gives 0.5.
            color.r = Mathf.Sin(m_ExtendAreaBlink) * 0.25f + 0.75f;
            color.g = color.b = color.r;
            foreach (MeshRenderer mesh_renderer in ground.GetComponentsInChildren<MeshRenderer>())
            {
                foreach (Material material in mesh_renderer.materials)
                {
                    color.a = material.color.a;
                    material.color = color;
                }
            }
            // The phase advances by π per second, so one blink cycle takes two seconds.
            m_ExtendAreaBlink += Time.deltaTime * Mathf.PI;
        }
        switch (SubMode)
        {
        // Scrolling at least one unit while a facility window is open closes it.
        case EXEC_SUB_MODE.ESM_FACILITY_WINDOW:
            if (TouchManager.IsScrolling() && TouchManager.GetScrollDeltaLength().sqrMagnitude >= 1f)
            {
                SetSubMode(EXEC_SUB_MODE.ESM_NORMAL, null);
            }
            break;
        }
        if (m_SubModeChangeDisableCount > 0f)
        {
            m_SubModeChangeDisableCount -= Time.deltaTime;
            if (m_SubModeChangeDisableCount <= 0f)
            {
                m_SubModeChangeDisableCount = 0f;
            }
        }
        if (Mode == EXEC_MODE.EM_NORMAL)
        {
            // Reloads when requested, or when the server-given reload time has run out. Switching
            // to EM_SERVER_RELOAD lets SetServerData update facilities in place instead of
            // rebuilding them.
            if (m_ReloadFlag || ServerWebAccessMain.ReloadTime <= 0L)
            {
                SimIndicator.Start(false);
                ServerWebAccessMain.Wakeup();
                ServerWebRequest req = SimGotoCity.callDelegate(true, new ServerWebRequest.ResponseDelegate(GotoCityRequest_dlgt), AppGlobal.fieldID);
                ServerWebAccessMain.Request(req);
                Mode = EXEC_MODE.EM_SERVER_RELOAD;
                m_ReloadFlag = false;
            }
        }
    }

    private void LateUpdate()
    {
        if (m_TutorialArrowPosition != null && m_TutorialArrowUsePosition != 0)
        {
            // In tutorial mode 1 at value 3040, the arrows are hidden while a window for facility
            // 3040 is open, or while a 3040 build is executing.
            if (m_TutorialMode == 1 && m_TutorialValue == 3040)
            {
                bool show = true;
                if (m_SubGameObject != null)
                {
                    if (m_SubGameObject.name.StartsWith("FacilityWindow") || m_SubGameObject.name.StartsWith("FacilityDetail"))
                    {
                        if (m_SubGameObject.GetComponent<CityFacilityWindowBase>() != null && m_SubGameObject.GetComponent<CityFacilityWindowBase>().DisplayData.m_Id == 3040)
                        {
                            show = false;
                        }
                    }
                }
                if (show && UIInfoTimeFacility.GetTaskBuildExecNumber(3040) >= 1)
                {
                    show = false;
                }
                for (int i = 0; i < TUTORIAL_ARROW_MAX; i++)
                {
                    if ((m_TutorialArrowUsePosition & (1 << i)) == 0)
                    {
                        continue;
                    }
                    m_TutorialArrow[i].GetComponentInChildren<SimpleSprite>().Hide(!show);
                }
            }
            // Converts from screen pixels to a 960×640 UI space, using the larger ratio. For
            // example, 1920×1080 gives max(0.593, 0.5) = 0.593.
            float scale_x = 960f / AppGlobal.GetScreenWidth();
            float scale_y = 640f / AppGlobal.GetScreenHeight();
            float scale = Mathf.Max(scale_y, scale_x);
            for (int i = 0; i < TUTORIAL_ARROW_MAX; i++)
            {
                if ((m_TutorialArrowUsePosition & (1 << i)) == 0)
                {
                    continue;
                }
                // Each tracked arrow is drawn at the projection of its world point, offset from
                // the screen centre, and pushed 0.1 further in depth.
                Vector3 screen_pos = m_Facility.m_CameraObject.camera.WorldToScreenPoint(m_TutorialArrowPosition[i]);
                m_TutorialArrow[i].transform.position = new Vector3((screen_pos.x - AppGlobal.GetScreenWidth() * 0.5f) * scale, (screen_pos.y - AppGlobal.GetScreenHeight() * 0.5f) * scale, screen_pos.z + 0.1f);
            }
        }
        // Sound follows the camera's translate object every frame.
        BGMManager.SetListeningPosition(m_Camera.m_TranslateObject.transform.position);
    }

    private void OnApplicationPause(bool pause)
    {
        // On pause an open window is cancelled as if its cancel button were pressed. On resume a
        // full reload is requested.
        if (pause)
        {
            if (m_SimUI.m_SimWindow.IsOpen())
            {
                m_SimUI.m_SimWindow.PushCancelButton();
                m_SimUI.m_SimWindow.CallCancelMethod();
            }
        }
        else
        {
            Reload();
        }
    }

    //! 入力・処理の抑制開始
    public void StartReduceProcess()
    {
        // Disables touch input and facility processing. EndReduceProcess undoes both.
        TouchManager.Disable();
        m_Facility.SetEnable(false);
    }

    //! 入力・処理の抑制終了
    public void EndReduceProcess()
    {
        TouchManager.Enable();
        m_Facility.SetEnable(true);
    }

    //! フェードアウト終了時
    public void FadeOutEndAction()
    {
        // Stops Update and moves the camera back to the hidden position used before loading.
        enabled = false;
        m_Camera.gameObject.transform.position = new Vector3(0f, -10000f, 0f);
    }

    //! タップ判定
    private bool CheckTap()
    {
        // A true result means the tap missed the city: it hit GUI, fell outside the ground, or
        // landed in an invalid area. Update then clears the area selection.
        Vector3 tap_pos = TouchManager.GetTapPosition();
        if (m_SimUI.CheckGuiHit(tap_pos))
        {
            return true;
        }
        Vector3 world_pos;
        if (!m_Area.GetPositionFromScreen(tap_pos, out world_pos))
        {
            return true;
        }
        int grid_x, grid_y;
        CityArea.GetGridPosition(world_pos, out grid_x, out grid_y);
        int area_no = CityAreaEx.GetNo(grid_x, grid_y);
        CityFacility.Data item = m_Area.GetFacility(grid_x, grid_y);
        CityTileDataBase.Type tile_type = null;
        // For a locked area, tapping a facility opens its window. Tapping empty ground first
        // selects the area, and a second tap on the same area starts the opening flow.
        if (CityAreaEx.IsValid && !CityAreaEx.IsOpen(area_no))
        {
            if (item != null)
            {
                OpenFacilitywindow(item);
                ExtendAreaNo = -1;
            }
            else
            {
                if (!m_Area.Ground.IsValidArea(area_no))
                {
                    return true;
                }
                if (area_no != ExtendAreaNo)
                {
                    StartCoroutine(SetExtendAreaNo(area_no));
                }
                else
                {
                    ChangeOpenAreaMode(null);
                }
            }
        }
        else
        {
            if (item != null)
            {
                tile_type = item.m_TileType;
                // A touch request is sent only when the tile type allows touching, the timer is
                // set and has expired, the facility is not being destroyed and its icon is in the
                // normal state.
                if (tile_type.is_touch != 0 && item.m_TouchEnableTime != -1L && item.m_Status != CityFacility.STATUS.STATUS_DESTROY && ServerWebAccessMain.GetSecondsRemaining(item.m_TouchEnableTime) == 0L && item.m_TouchActionIconStatus == CityFacility.TOUCH_ACTION_ICON_STATUS.TAIS_NORMAL)
                {
                    SimIndicator.Start(true);
                    ServerWebAccessMain.Wakeup();
                    ServerWebRequest req = SimCityTileTouch.callDelegate(true, new ServerWebRequest.ResponseDelegate(TileTouch_dlgt), AppGlobal.fieldID, item.m_Position[0], item.m_Position[1]);
                    ServerWebAccessMain.Request(req);
                    m_Facility.GetTouchActionObject(item);
                    // Queued so the response handler can set this facility's next touch time.
                    m_TouchFacilities.Enqueue(item);
                }
                else if (tile_type.is_leave != 0 && item.m_Level == 2)
                {
                    // Facilities that can leave do so at level 2 instead of opening a window.
                    StartCoroutine(m_Facility.StartLeave(item));
                }
                else
                {
                    OpenFacilitywindow(item);
                }
            }
            // Any tap on an open area clears the selection.
            ExtendAreaNo = -1;
        }
        return false;
    }

    //! 拡張エリア選択
    private IEnumerator SetExtendAreaNo(int area_no)
    {
        // The blink material is applied first. The number is committed a frame later, and its
        // setter darkens the previously selected area.
        m_Area.Ground.SetGroundMaterial(area_no, CityFacility.MATERIAL_TYPE.MT_BLINK, false);
        yield return null;
        ExtendAreaNo = area_no;
        m_ExtendAreaBlink = 0f;
    }

    //! 施設ウィンドウを開く
    public void OpenFacilitywindow(CityFacility.Data item)
    {
        if (item == null)
        {
            return;
        }
        GameObject window_go = Instantiate(ResourceManager.Load("SIM/City/Prefabs/FacilityWindow")) as GameObject;
        SceneManager.AppendSceneRoot(window_go);
        Vector3 pos = window_go.transform.position;
        // The window goes beside the facility. The screen positions of its +z and +x edges are
        // compared, and the one nearer the screen centre horizontally is used.
        float half_size = item.m_ChipSize * 0.5f;
        Vector3 edge_z = item.m_Object.transform.position;
        edge_z.z += half_size;
        Vector3 edge_x = item.m_Object.transform.position;
        edge_x.x += half_size;
        Vector3 screen_z = m_MoveChip.GetScreenPosition(edge_z);
        Vector3 screen_x = m_MoveChip.GetScreenPosition(edge_x);
        CityFacilityWindow window = window_go.GetComponent<CityFacilityWindow>();
        float half_width = window.m_Window.m_WindowSize.x * 0.5f;
        float offset_x;
        // Near the +z edge the window opens to its left, otherwise to the right of the +x edge.
        // The x result is clamped to ±280.
        if (Mathf.Abs(screen_z.x) < Mathf.Abs(screen_x.x))
        {
            offset_x = screen_z.x - half_width;
        }
        else
        {
            offset_x = screen_x.x + half_width;
        }
        pos.x = Mathf.Clamp(pos.x + offset_x, -280f, 280f);
        window_go.transform.position = pos;
        window_go.transform.parent = transform;
        window.SetData(item);
        // After parenting, y is set in local space to the midpoint of both edges. It is then kept
        // between -300 and 220. For example, a half height of 100 and y = 150 gives y = 120.
        pos = window_go.transform.localPosition;
        pos.y = (screen_z.y + screen_x.y) * 0.5f;
        float half_height = window.m_Window.Size.y * 0.5f;
        if (pos.y + half_height > 220f)
        {
            pos.y = 220f - half_height;
        }
        else if (pos.y - half_height < -300f)
        {
            pos.y = -300f + half_height;
        }
        window_go.transform.localPosition = pos;
        // The window becomes the sub-mode object, so it is destroyed on the next sub-mode change.
        SetSubMode(EXEC_SUB_MODE.ESM_FACILITY_WINDOW, window_go);
    }

    //! 施設選択モードへ
    public void ChangeSelectFacilityMode()
    {
        // Only possible from normal mode. Input is blocked and the CityBuild scene is loaded
        // additively to show the facility list.
        if (Mode != EXEC_MODE.EM_NORMAL)
        {
            return;
        }
        m_SimUI.SetInvalidInputSecondAll(-1f, false);
        SimIndicator.Start(false);
        Application.LoadLevelAdditiveAsync("CityBuild");
        Mode = EXEC_MODE.EM_SELECT_FACILITY;
    }

    //! 施設配置モードへ
    public void ChangePutFacilityMode(CityTileDataBase.Type settings)
    {
        // Prepares a single placement with the selected tile settings before changing the mode.
        m_MoveChip.ReadyPut(settings, 1);
        Mode = EXEC_MODE.EM_PUT_FACILITY;
    }

    //! 施設移動モードへ
    public void ChangeMoveFacilityMode(CityFacility.Data facility = null)
    {
        // Movement is prepared before the mode change, and the move settings are applied after it.
        m_MoveChip.ReadyMove(facility);
        Mode = EXEC_MODE.EM_MOVE_FACILITY;
        m_MoveChip.SetMoveModeSetting();
        m_MoveChip.ChangeTransitionAfterPushButton();
    }

    //! エリア開放モードへ
    public void ChangeOpenAreaMode(AppGlobal.UnitToFieldMarchInfo info = null)
    {
        // The area-opening manager runs on its own under this object. info may be null when
        // started by a tap.
        GameObject manager_go = Instantiate(ResourceManager.Load("SIM/City/Prefabs/CityOpenAreaManager")) as GameObject;
        SceneManager.AppendSceneRoot(manager_go);
        manager_go.transform.parent = transform;
        CityOpenAreaManager manager = manager_go.GetComponent<CityOpenAreaManager>();
        manager.StartProc(info);
    }

    //! ウィンドウを開く
    public void OpenWIndow(string str, GenericWindow.WINDOW_BUTTON_TYPE type, bool close_button)
    {
        // Confirmation windows use EM_CONFIRM_WINDOW, which disables camera control. CloseWindow
        // sets the mode that should follow.
        Mode = EXEC_MODE.EM_CONFIRM_WINDOW;
        m_SimUI.m_SimWindow.Open(str, type, close_button);
    }

    //! ウィンドウを閉じる
    public void CloseWindow(EXEC_MODE mode = EXEC_MODE.EM_NORMAL)
    {
        Mode = mode;
        m_SimUI.m_SimWindow.Close();
    }

    //! チュートリアル状態の確認
    private void CheckTutorialMode(EXEC_MODE now, EXEC_MODE next)
    {
        // Tutorial mode 0 hides every arrow. Otherwise three arrows are created the first time and
        // reused afterwards.
        if (m_TutorialMode == 0)
        {
            DisplayTutorialArrow(false);
            return;
        }
        if (m_TutorialArrow == null)
        {
            m_TutorialArrow = new GameObject[TUTORIAL_ARROW_MAX];
            m_TutorialArrowPosition = new Vector3[TUTORIAL_ARROW_MAX];
            m_TutorialArrowUsePosition = 0;
            for (int i = 0; i < TUTORIAL_ARROW_MAX; i++)
            {
                m_TutorialArrow[i] = Instantiate(ResourceManager.Load("SIM/UI/TutorialArrow")) as GameObject;
                SceneManager.AppendSceneRoot(m_TutorialArrow[i]);
                m_TutorialArrowPosition[i] = Vector3.zero;
            }
        }
        // Every mode change starts from hidden arrows with no tracked positions, then shows only
        // what the current step needs.
        DisplayTutorialArrow(false);
        m_TutorialArrowUsePosition = 0;
        bool point_facility = false;
        switch (m_TutorialMode)
        {
        case 1:
            switch (m_TutorialValue)
            {
            case 10100:
            case 10200:
            case 10300:
            case 10400:
            case 20200:
                // For these values arrow 0 is attached to the build button on entering normal
                // mode, unless GetData already returns data for that value.
                if (next != EXEC_MODE.EM_NORMAL)
                {
                    break;
                }
                if (m_Facility.GetData(m_TutorialValue) != null)
                {
                    break;
                }
                m_TutorialArrow[0].transform.parent = m_SimUI.m_Menu[3].GetComponent<UIMenuR>().m_BuildButton.transform;
                m_TutorialArrow[0].transform.localPosition = new Vector3(-40.5f, 30.5f, -1.1f);
                DisplayTutorialArrow(0, true);
                break;
            case 3040:
                point_facility = true;
                break;
            }
            break;
        case 2:
            if (m_TutorialValue == 3040)
            {
                point_facility = true;
            }
            break;
        default:
            // Any tutorial mode other than 1 or 2 hands arrow 0 to SimUI to place.
            m_SimUI.SetTutorialArrow(m_TutorialArrow[0], TutorialMode, TutorialValue);
            break;
        }
        if (point_facility)
        {
            // Points at up to three 3040 facilities found by GetFacilityInArea. In mode 2 only
            // level-2 ones are marked. For example, two matches in mode 1 set the bits to 0b11.
            List<CityFacility.Data> list = m_Area.GetFacilityInArea(0, 3040);
            for (int i = 0; i < list.Count && i < TUTORIAL_ARROW_MAX; i++)
            {
                if (m_TutorialMode == 2 && list[i].m_Level != 2)
                {
                    continue;
                }
                DisplayTutorialArrow(i, true);
                m_TutorialArrowPosition[i] = CityArea.GetPosition(list[i].m_Position[0], list[i].m_Position[1]);
                m_TutorialArrowPosition[i] += CityFacility.GetCenterPosition(list[i].m_ChipSize);
                m_TutorialArrowUsePosition |= 1 << i;
            }
        }
    }

    //! チュートリアル矢印の表示切替
    public void DisplayTutorialArrow(int no, bool disp_flag = true)
    {
        // Ignores calls before the arrows exist.
        if (m_TutorialArrow == null || m_TutorialArrow[no] == null)
        {
            return;
        }
        // Hiding also un-hides the inner sprite, so the arrow is visible the next time it is
        // activated.
        if (!disp_flag)
        {
            SimpleSprite sprite = m_TutorialArrow[no].GetComponentInChildren<SimpleSprite>();
            if (sprite != null)
            {
                sprite.Hide(false);
            }
        }
        m_TutorialArrow[no].SetActive(disp_flag);
    }

    //! チュートリアル矢印の一括表示切替
    public void DisplayTutorialArrow(bool disp_flag = true)
    {
        // Applies the same state to all three arrows.
        for (int i = 0; i < TUTORIAL_ARROW_MAX; i++)
        {
            DisplayTutorialArrow(i, disp_flag);
        }
    }

    //! 俯瞰カメラ設定
    public bool SetBirdViewCameraSetting(bool sw = true)
    {
        // Bird view can only be entered from normal mode, but it can always be left. Both
        // directions hide or restore the menus, news icons, particles, humans and level icons
        // together.
        if (sw && Mode != EXEC_MODE.EM_NORMAL)
        {
            return false;
        }
        SimUI.MENU_DIRECTION[] directions = new SimUI.MENU_DIRECTION[] { SimUI.MENU_DIRECTION.MD_DOWN, SimUI.MENU_DIRECTION.MD_LEFT, SimUI.MENU_DIRECTION.MD_RIGHT };
        m_Facility.SetDisplayFacilityLevelIcon(!sw);
        if (sw)
        {
            Mode = EXEC_MODE.EM_BIRDVIEW_CAMERA;
            m_SimUI.MoveOutside(directions);
            m_SimUI.SetHideNewsIcons(true);
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
            {
                ps.Stop();
                ps.Clear();
            }
            m_Facility.m_HumanManager.gameObject.SetActive(false);
        }
        else
        {
            SetNormalMode();
            m_SimUI.MoveInside(directions);
            m_SimUI.SetHideNewsIcons(false);
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
            {
                ps.Play();
            }
            m_Facility.m_HumanManager.gameObject.SetActive(true);
        }
        return true;
    }

    //! 未読チェックコールバック
    protected void nakamapUnreadCheck_cb(int num)
    {
        // A positive unread count shows news icon 11. A count of zero leaves it unchanged.
        if (num > 0)
        {
            m_SimUI.m_News.SetHide(m_SimUI.m_News.m_Icons[11], false);
        }
    }
}
