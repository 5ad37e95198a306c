/*
 * Shows a popup with the details of one unit task and handles the actions it offers.
 * LoadUnitTaskDetail requests the task from the server. When the callback reports success, the
 * SetServerData coroutine builds a title row, a common row and, for enemy area invasion, an enemy
 * row, and then sets up the cancel button according to the task type. The buttons call Push*
 * methods by name. Each of those opens a confirmation window whose OK button sends a march cancel,
 * immediate return or reinforcement return request. Every one of those callbacks closes both
 * windows. A back-key handler is registered while the window is shown, and m_RegisterdBackKey
 * keeps each push of the handler paired with one pop.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class UnitTaskDetail : MonoBehaviour
{
    [SerializeField]
    public GenericWindow m_GenericWindowObject;
    [SerializeField]
    public SystemFontRenderManager m_SystemFontRenderManagerObject;
    [SerializeField]
    public GameObject m_TitlePrefab;
    [SerializeField]
    public GameObject m_CommonPrefab;
    [SerializeField]
    public GameObject m_EnemyPrefab;
    /// <summary>
    /// This flag guards the back-key stack, so repeated register or unregister calls push or pop
    /// QuitManager at most once.
    /// </summary>
    protected bool m_RegisterdBackKey;
    /// <summary>
    /// The one confirmation window currently open, created by CreateConfirmWindow and cleared by
    /// DestroyConfirmWindow.
    /// </summary>
    private GameObject m_ConfirmWIndow;
    /// <summary>
    /// These values are column indexes into BASIS_POSITION_Y. MAX equals the number of columns,
    /// which is 3.
    /// </summary>
    private enum BASIS_POSITION_ORDER
    {
        TITLE = 0,
        PLAYER,
        COMMON,
        MAX
    }
    ;
    /// <summary>
    /// The row index is addType: 0 for ordinary tasks and 1 for enemy area invasion. The columns
    /// follow BASIS_POSITION_ORDER. For an invasion task, the title sits at y 244, the enemy row at
    /// 196 and the common row at 96. For other tasks, the title sits at 208 and the common row at
    /// 136, and the PLAYER value 0 is never read, because the enemy row is built only for invasion.
    /// </summary>
    private static float[,] BASIS_POSITION_Y = new float[,]
    {
        {
            208,
            0,
            136
        }
,
        {
            244,
            196,
            96
        }
    }
    ;
    /// <summary>
    /// Identifies the march for the cancel and immediate-return requests. The field id and unit
    /// index serve the reinforcement-return request and the unit number shown in messages.
    /// </summary>
    private long m_BatchId;
    private int m_FieldId;
    private int m_UnitIndex;
    /// <summary>
    /// The z position the window moves to once it is built. The confirmation window is placed 2
    /// units in front of it.
    /// </summary>
    private float m_BasisZ;
    private SimUnitTaskDetail.Response m_Response;
    private SimUI m_SimUI;
    private void RegisterBackKeyDlgt()
    {
        if (m_RegisterdBackKey == true)
        {
            return;
        }
        m_RegisterdBackKey = true;
        // The push and the register happen in this order, and UnregisterBackKeyDlgt undoes them in
        // reverse, so QuitManager's stack stays balanced.
        QuitManager.PushBackDelegate();
        QuitManager.RegisterBackDelegate(PushOk);
    }
    protected void UnregisterBackKeyDlgt()
    {
        if (m_RegisterdBackKey == false)
        {
            return;
        }
        m_RegisterdBackKey = false;
        QuitManager.UnregisterBackDelegate(PushOk);
        QuitManager.PopBackDelegate();
    }
    private void Awake()
    {
        // The window is kept far back on z until SetServerData moves it to m_BasisZ, so it does
        // not appear before its rows are built.
        transform.localPosition = new Vector3(0, 0, 10000);
    }
    private void Start()
    {
        // m_SimUI may stay null. Later code checks it before use, and OnDestroy branches on it.
        m_SimUI = FindObjectOfType(typeof(SimUI)) as SimUI;
    }
    private void Update()
    {
    }
    private void OnDestroy()
    {
        UnregisterBackKeyDlgt();
        // When no SimUI exists, the object named "UnitTaskViewBlockInputCollider" is scaled to
        // zero on destruction. If that object is missing, nothing happens.
        if (m_SimUI == null)
        {
            GameObject obj = GameObject.Find("UnitTaskViewBlockInputCollider");
            if (obj)
            {
                obj.transform.localScale = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// type is compared with ServerDataDefine.TASK_TYPE. batch_id is kept for the march cancel and
    /// immediate-return requests that follow.
    /// </summary>
    public void LoadUnitTaskDetail(int field_id, int unit_idx, int type, long batch_id)
    {
        m_BasisZ = -5;
        m_BatchId = batch_id;
        m_FieldId = field_id;
        m_UnitIndex = unit_idx;
        // Invasion tasks get a single OK button, moved by 64, before the server replies. The
        // button setup for other types waits for the response.
        if (type == (int)ServerDataDefine.TASK_TYPE.ENEMY_AREA_INVASION)
        {
            m_GenericWindowObject.m_ButtonType = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK;
            m_GenericWindowObject.m_ButtonOffsetY = 64;
            m_GenericWindowObject.SetButton();
        }
        // The indicator started here is stopped in UnitTaskDetail_dlgt on both success and error.
        SimIndicator.Start(false);
        ServerWebAccessMain.Wakeup();
        ServerWebRequest req = SimUnitTaskDetail.callDelegate(true, new ServerWebRequest.ResponseDelegate(UnitTaskDetail_dlgt), field_id, unit_idx, type);
        ServerWebAccessMain.Request(req);
    }
    private CIResponse UnitTaskDetail_dlgt(ServerWebRequest req)
    {
        m_Response = new SimUnitTaskDetail.Response();
        m_Response.Parse(req.stReturn);
        // On success, the window is filled over the next frames by the coroutine. On any nonzero
        // res_code, the task view is moved to its ERROR step and this window is destroyed at once.
        if (m_Response.res_code == 0)
        {
            StartCoroutine(SetServerData());
        }
        else
        {
            UnitTaskView unitTaskView = FindObjectOfType(typeof(UnitTaskView)) as UnitTaskView;
            if (unitTaskView)
            {
                unitTaskView.UnitTaskViewStep = UnitTaskView.SCENE_STEP.ERROR;
            }
            DestroyWIndow();
        }
        SimIndicator.Stop();
        return m_Response;
    }
    /// <summary>
    /// The back key is registered only here, after a successful response, so a failed load never
    /// pushes a handler. scroll_y adds up the heights of the text rows: the title adds its font
    /// size plus 4, for example 20 becomes 24, and each row's Set returns the new total.
    /// </summary>
    private IEnumerator SetServerData()
    {
        RegisterBackKeyDlgt();
        int addType = (m_Response.m_UnitTask.type == (int)ServerDataDefine.TASK_TYPE.ENEMY_AREA_INVASION) ? 1 : 0;
        float scroll_y = 0;
        m_SystemFontRenderManagerObject.ClearStringList();
        GameObject row = (GameObject)Instantiate(m_TitlePrefab); // タイトル
        row.transform.parent = transform;
        row.transform.localPosition = new Vector3(0, BASIS_POSITION_Y[addType, (int)BASIS_POSITION_ORDER.TITLE], -0.1f);
        SimpleSpriteSystemFontUV ssu = row.GetComponentInChildren<SimpleSpriteSystemFontUV>();
        ushort mltKey = 0;
        // Chooses the MLTable string key for the title. Only FAST_RETURN and HELP_FRIEND have
        // their own keys, and every other type shares 1302.
        switch (m_Response.m_UnitTask.type)
        {
            case (int)ServerDataDefine.TASK_TYPE.FAST_RETURN:
                mltKey = 1303;
                break;
            case (int)ServerDataDefine.TASK_TYPE.HELP_FRIEND:
                mltKey = 1304;
                break;
            default:
                mltKey = 1302;
                break;
        }
        ssu.m_Text = MLTable.GetString(mltKey);
        m_SystemFontRenderManagerObject.AddText(ssu);
        scroll_y += ssu.m_FontSize + 4;
        row = (GameObject)Instantiate(m_CommonPrefab); // 編成共通
        row.transform.parent = transform;
        row.transform.localPosition = new Vector3(0, BASIS_POSITION_Y[addType, (int)BASIS_POSITION_ORDER.COMMON], -0.1f);
        UnitTaskDetailCommon taskCommon = row.GetComponent<UnitTaskDetailCommon>();
        // The common row continues from the height of the title. Its returned total is passed on
        // to the enemy row when there is one.
        scroll_y = taskCommon.Set(m_SystemFontRenderManagerObject, scroll_y, m_Response.m_UnitTask);
        if (m_Response.m_UnitTask.type == (int)ServerDataDefine.TASK_TYPE.ENEMY_AREA_INVASION)
        {
            row = (GameObject)Instantiate(m_EnemyPrefab); // 敵
            row.transform.parent = transform;
            row.transform.localPosition = new Vector3(0, BASIS_POSITION_Y[addType, (int)BASIS_POSITION_ORDER.PLAYER], -0.1f);
            UnitTaskDetailEnemy taskEnemy = row.GetComponent<UnitTaskDetailEnemy>();
            scroll_y = taskEnemy.Set(m_SystemFontRenderManagerObject, scroll_y, m_Response.m_UnitTask);
        }
        // This runs once, after every row has added its text, so all the strings render in one
        // pass.
        m_SystemFontRenderManagerObject.RenderString();
        UIButton uIButton = m_GenericWindowObject.m_CancelButton.GetComponent<UIButton>();
        // The button stays enabled for FAST_RETURN even when is_button is NONE. PushFastReturn
        // handles that case by showing a message with only an OK button.
        if (m_Response.m_UnitTask.is_button == (int)ServerDataDefine.BATTLE_MARCH_BACK_IMMEDIATE.NONE
         && m_Response.m_UnitTask.type != (int)ServerDataDefine.TASK_TYPE.FAST_RETURN)
        {
            uIButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
        switch (m_Response.m_UnitTask.type)
        {
            case (int)ServerDataDefine.TASK_TYPE.FAST_RETURN:
                uIButton.Text = "BUTTON_FASTRETURN";
                uIButton.methodToInvoke = "PushFastReturn";
                break;
            case (int)ServerDataDefine.TASK_TYPE.HELP_FRIEND:
                // The withdraw action is set up only once the task's tm has been reached. Before
                // that, the cancel button keeps its prefab label and method.
                if (m_Response.m_UnitTask.tm <= ServerWebAccessMain.CurrentTime)
                {
                    uIButton.Text = "BUTTON_WITHDRAW";
                    uIButton.methodToInvoke = "PushWithdraw";
                }
                break;
        }
        if (m_Response.m_UnitTask.type != (int)ServerDataDefine.TASK_TYPE.FAST_RETURN)
        {
            PackedSprite cancelNoButton = m_GenericWindowObject.m_CancelButton.GetComponentInChildren<PackedSprite>();
            if (cancelNoButton)
            {
                AppUtil.ForceSetActiveRecursively(cancelNoButton.gameObject, false);
            }
        }
        yield return null;
        // The move waits for the one-frame yield above. Until then, the window stays at the z set
        // in Awake.
        transform.localPosition = new Vector3(0, 0, m_BasisZ); // これ以前に座標を変更すると表示がおかしくなる
        m_GenericWindowObject.SetSE(GenericWindow.SE_KIND.OPEN, true, "SE_00_SELECT");
    }
    /// <summary>
    /// Registered as the back-key handler, so pressing back closes the window the same way the OK
    /// button does.
    /// </summary>
    private void PushOk()
    {
        DestroyWIndow();
    }
    /// <summary>
    /// Unregisters the back key before destroying the window. OnDestroy unregisters again, but the
    /// flag makes that second call do nothing.
    /// </summary>
    public void DestroyWIndow()
    {
        UnregisterBackKeyDlgt();
        Destroy(gameObject);
    }
    /// <summary>
    /// Opens a confirmation window with OK and Cancel. OK calls PushInterruptionOk, which sends the
    /// march cancel request.
    /// </summary>
    private void PushInterruption()
    {
        string str = MLTable.GetString(36);
        CreateConfirmWindow(str, "PushInterruptionOk", GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL);
    }
    private void PushFastReturn()
    {
        // When no immediate return is offered, an OK-only message appears and its OK button simply
        // closes it.
        if (m_Response.m_UnitTask.is_button == (int)ServerDataDefine.BATTLE_MARCH_BACK_IMMEDIATE.NONE)
        {
            CreateConfirmWindow(MLTable.GetString(350), "DestroyConfirmWindow", GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK);
        }
        else
        {
            string str = MLTable.GetString(35);
            // 価格を直書きから拝領
            str = str.Replace("[VALUE_01]", AppGlobal.ItemPrice.battle_return_immediate.ToString());
            // The unit index starts at 0, but the message shows it from 1, so index 0 is shown as
            // unit 1.
            str = str.Replace("[UNIT_01]", (m_UnitIndex + 1).ToString());
            CreateConfirmWindow(str, "PushFastReturnConfirmOk", GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL);
        }
    }
    private void PushWithdraw()
    {
        string str = MLTable.GetString(37);
        str = str.Replace("[UNIT_01]", (m_UnitIndex + 1).ToString());
        CreateConfirmWindow(str, "PushWithdrawConfirmOk", GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL);
    }
    /// <summary>
    /// mti is the name of a method on this component, looked up through scriptWithMethodToInvoke.
    /// Renaming any Push*Ok method breaks its button without a compile error.
    /// </summary>
    private void CreateConfirmWindow(string message, string mti, GenericWindow.WINDOW_BUTTON_TYPE button_type = GenericWindow.WINDOW_BUTTON_TYPE.WBT_OK_CANCEL)
    {
        m_ConfirmWIndow = (GameObject)Instantiate(ResourceManager.Load("Window/GenericWindow"));
        // The world position is set before parenting, and Unity's parent setter keeps world
        // position. The window therefore sits at m_BasisZ - 2, which is -7 with the default of -5.
        m_ConfirmWIndow.transform.position = new Vector3(0, 0, m_BasisZ - 2);
        m_ConfirmWIndow.transform.parent = transform;
        GenericWindow gw = m_ConfirmWIndow.GetComponent<GenericWindow>();
        gw.m_ButtonType = button_type;
        gw.m_IsCloseButton = false;
        gw.m_IsBgPlate = true;
        gw.SetButton();
        gw.SetText(message);
        UIButton ok = gw.m_OkButton.GetComponent<UIButton>();
        ok.methodToInvoke = mti;
        ok.scriptWithMethodToInvoke = this;
        UIButton cancel = gw.m_CancelButton.GetComponent<UIButton>();
        cancel.methodToInvoke = "PushConfirmCancel";
        cancel.scriptWithMethodToInvoke = this;
    }
    private void PushInterruptionOk()
    {
        SimIndicator.Start(false);
        ServerWebAccessMain.Wakeup();
        ServerWebRequest req = SimBattleMarchCancel.callDelegate(true, new ServerWebRequest.ResponseDelegate(BattleMarchCancel_dlgt), m_BatchId);
        ServerWebAccessMain.Request(req);
    }
    /// <summary>
    /// Whether the result is success or error, both windows close and the indicator stops. Only
    /// success marks the task view for reload.
    /// </summary>
    private CIResponse BattleMarchCancel_dlgt(ServerWebRequest req)
    {
        SimBattleMarchCancel.Response res = new SimBattleMarchCancel.Response();
        res.Parse(req.stReturn);
        if (res.res_code == 0)
        {
            UnitTaskView unitTaskView = FindObjectOfType(typeof(UnitTaskView)) as UnitTaskView;
            if (unitTaskView)
            {
                unitTaskView.m_ReloadFlag = true;
            }
        }
        else
        {
        }
        DestroyConfirmWindow();
        SimIndicator.Stop();
        DestroyWIndow();
        return res;
    }
    private void PushFastReturnConfirmOk()
    {
        SimIndicator.Start(false);
        ServerWebAccessMain.Wakeup();
        ServerWebRequest req = SimBattleReturnImmediate.callDelegate(true, new ServerWebRequest.ResponseDelegate(BattleReturnImmediate_dlgt), m_BatchId);
        ServerWebAccessMain.Request(req);
    }
    private CIResponse BattleReturnImmediate_dlgt(ServerWebRequest req)
    {
        SimBattleReturnImmediate.Response res = new SimBattleReturnImmediate.Response();
        res.Parse(req.stReturn);
        if (res.res_code == 0)
        {
            UnitTaskView unitTaskView = FindObjectOfType(typeof(UnitTaskView)) as UnitTaskView;
            if (unitTaskView)
            {
                unitTaskView.m_ReloadFlag = true;
            }
            // Unlike the march cancel, a successful immediate return also reloads the SimUI common
            // data when a SimUI was found.
            if (m_SimUI)
            {
                m_SimUI.Common.Reload();
            }
        }
        else
        {
        }
        DestroyConfirmWindow();
        SimIndicator.Stop();
        DestroyWIndow();
        return res;
    }
    private void PushWithdrawConfirmOk()
    {
        SimIndicator.Start(false);
        ServerWebAccessMain.Wakeup();
        ServerWebRequest req = SimReinforcementReturn.callDelegate(true, new ServerWebRequest.ResponseDelegate(ReinforcementReturn_dlgt), m_FieldId, m_UnitIndex);
        ServerWebAccessMain.Request(req);
    }
    /// <summary>
    /// Follows the same pattern as BattleReturnImmediate_dlgt: on success it sets the task view
    /// reload flag and reloads SimUI common data, and in every case it closes both windows.
    /// </summary>
    private CIResponse ReinforcementReturn_dlgt(ServerWebRequest req)
    {
        SimReinforcementReturn.Response res = new SimReinforcementReturn.Response();
        res.Parse(req.stReturn);
        if (res.res_code == 0)
        {
            UnitTaskView unitTaskView = FindObjectOfType(typeof(UnitTaskView)) as UnitTaskView;
            if (unitTaskView)
            {
                unitTaskView.m_ReloadFlag = true;
            }
            if (m_SimUI)
            {
                m_SimUI.Common.Reload();
            }
        }
        else
        {
        }
        DestroyConfirmWindow();
        SimIndicator.Stop();
        DestroyWIndow();
        return res;
    }
    /// <summary>
    /// Closes only the confirmation window. The detail window and its back-key handler stay active.
    /// </summary>
    private void PushConfirmCancel()
    {
        DestroyConfirmWindow();
    }
    private void DestroyConfirmWindow()
    {
        Destroy(m_ConfirmWIndow);
        // Clearing the reference leaves it null until CreateConfirmWindow sets a new window.
        m_ConfirmWIndow = null;
    }
}
