/*
 * Member-side panel of alliance management: it shows the recruitment state and offers leaving,
 * cancelling a pending leave, and estrangement. CoRestart sets EM_INIT, fetches management data
 * for s_SIMAlliance.alliance_id, exits the app on error, fills the labels through Setup and then
 * sets EM_NORMAL. The leave, cancel and estrangement flows share one pattern: they spawn a
 * confirmation prefab, poll its Status until it leaves NONE, destroy it, and stop on cancel or
 * close. On OK the two leave flows send their request and rerun CoRestart, so the button label
 * follows the new is_leave_req; estrangement hands off to the app script instead.
 */
using UnityEngine;
using System.Collections;
using ServerDataDefine;
using System.Collections.Generic;

[AddComponentMenu("")]
public class AllianceManagePanelAllianceMemberScript : AllianceManagePanelBaseScript
{
    public SIM_AllianceManage m_SimData;

	public SpriteText m_TextComment;

	public SpriteText m_TextRecruitState;

    public SpriteText m_TextLeave;

    /// <summary>
    /// One request object per action is kept and reused across taps, and each is prepared again by
    /// its Init call before sending.
    /// </summary>
    protected AllianceNS.CNetManageRequest m_NetManageRequest = new AllianceNS.CNetManageRequest();
    protected AllianceNS.CNetLeaveReqRequest m_NetLeaveReq = new AllianceNS.CNetLeaveReqRequest();
    protected AllianceNS.CNetLeaveReqCancelRequest m_NetLeaveReqCancel = new AllianceNS.CNetLeaveReqCancelRequest();

    /// <summary>
    /// For example, AlcWindow_Withdrawal loads from
    /// SIM/Alliance/AllianceManage/Prefabs/AlcWindow_Withdrawal.
    /// </summary>
    private static string PrefabPath = "SIM/Alliance/AllianceManage/Prefabs/";

	public void Setup(SIM_AllianceManage data)
	{
        m_SimData = data;
		
		m_TextRecruitState.Text = Alliance.GetRecruitmentStateName(data.recruit_flg);
        m_TextComment.Text = Alliance.GetRecruitmentStateCommentShort(data.recruit_flg);

        // is_leave_req 0 selects text 1002 and any other value selects 1003; TapLeave uses the
        // same test to pick its flow, so the label and the action stay in step.
        ushort result_id = (ushort)(m_SimData.is_leave_req == 0 ? 1002 : 1003);
        m_TextLeave.Text = MLTable.GetString(result_id);
    }

    IEnumerator CoRestart()
    {
        // EM_INIT is set first so that anything polling Mode waits until fresh data is shown.
        m_Mode = EXEC_MODE.EM_INIT;

        m_NetManageRequest.Init(AllianceContextScript.s_SIMAlliance.alliance_id);
        yield return StartCoroutine(m_AppScript.m_NetAccess.Access(m_NetManageRequest));
        if (m_NetManageRequest.IsError() == true)
        {
            // On error the whole screen is left through Exit, and Mode stays EM_INIT.
            m_AppScript.Exit();
            yield break;
        }

        Setup(m_NetManageRequest.ResponseData.data);

        m_Mode = EXEC_MODE.EM_NORMAL;
    }

    IEnumerator CoLeaveFlow()
    {
        GameObject window = Instantiate(ResourceManager.Load(PrefabPath + "AlcWindow_Withdrawal")) as GameObject;
        if (window == null)
        {
            yield break;
        }
        SceneManager.AppendSceneRoot(window);

        GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
        AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
        if (gWnd == null || script == null)
        {
            yield break;
        }

        // Status leaves NONE only a quarter second after a tap (see AllianceWindowBaseScript), so
        // this loop also waits out that delay.
        while (script.Status == AllianceWindowBaseScript.STATUS.NONE)
        {
            yield return null;
        }
        AllianceWindowBaseScript.STATUS result = script.Status;
        Destroy(window);

        // Only OK falls through; NONE cannot remain after the loop, but it is listed with CANCEL
        // and CLOSE.
        switch (result)
        {
            case AllianceWindowBaseScript.STATUS.NONE:
            case AllianceWindowBaseScript.STATUS.CANCEL:
            case AllianceWindowBaseScript.STATUS.CLOSE:
                yield break;
        }

        // m_NetLeaveReq was initialised with the alliance state in TapLeave before this coroutine
        // started.
        yield return StartCoroutine(m_AppScript.m_NetAccess.Access(m_NetLeaveReq));
        if (m_NetLeaveReq.IsError() == true)
        {
            // A failed request leaves the panel showing its old data, with no refresh.
            yield break;
        }

        yield return StartCoroutine(CoRestart());
    }

    IEnumerator CoLeaveCancelFlow()
    {
        GameObject window = Instantiate(ResourceManager.Load(PrefabPath + "AlcWindow_Confirm")) as GameObject;
        if (window == null)
        {
            yield break;
        }
        SceneManager.AppendSceneRoot(window);

        GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
        AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
        if (gWnd == null || script == null)
        {
            yield break;
        }

        // Localized text 110 is written into the generic confirm window's message field before the
        // wait begins.
        ushort result_id = 110;
        gWnd.m_Text = MLTable.GetString(result_id);

        while (script.Status == AllianceWindowBaseScript.STATUS.NONE)
        {
            yield return null;
        }
        AllianceWindowBaseScript.STATUS result = script.Status;
        Destroy(window);

        switch (result)
        {
            case AllianceWindowBaseScript.STATUS.NONE:
            case AllianceWindowBaseScript.STATUS.CANCEL:
            case AllianceWindowBaseScript.STATUS.CLOSE:
                yield break;
        }

        yield return StartCoroutine(m_AppScript.m_NetAccess.Access(m_NetLeaveReqCancel));
        if (m_NetLeaveReqCancel.IsError() == true)
        {
            yield break;
        }

        yield return StartCoroutine(CoRestart());
    }

    void TapLeave()
    {
        // state falls back to 0 when no alliance is cached in s_SIMAlliance.
        int state = 0;
        if (AllianceContextScript.s_SIMAlliance != null)
        {
            state = AllianceContextScript.s_SIMAlliance.state;
        }

        // No pending leave request means the tap asks to leave; a pending one means the tap offers
        // to cancel it.
        if (m_SimData.is_leave_req == 0)
        {
            m_NetLeaveReq.Init(state);
            StartCoroutine(CoLeaveFlow());
        }
        else
        {
            StartCoroutine(CoLeaveCancelFlow());
        }
    }

    void TapEstrangement()
    {
        StartCoroutine(CoEstrangement());
    }

    IEnumerator CoEstrangement()
    {// 確認用ウィンドウ
        GameObject window = Instantiate(ResourceManager.Load(PrefabPath + "AlcWindow_Estrangement")) as GameObject;
        if (window == null)
        {
            yield break;
        }
        SceneManager.AppendSceneRoot(window);

        GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
        AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
        if (gWnd == null || script == null)
        {
            yield break;
        }

        while (script.Status == AllianceWindowBaseScript.STATUS.NONE)
        {
            yield return null;
        }
        AllianceWindowBaseScript.STATUS result = script.Status;
        Destroy(window);

        switch (result)
        {
            case AllianceWindowBaseScript.STATUS.NONE:
            case AllianceWindowBaseScript.STATUS.CANCEL:
            case AllianceWindowBaseScript.STATUS.CLOSE:
                yield break;
        }

        // Only an OK reaches here; the app script then sets the estrangement flag and loads
        // HomeSelect.
        m_AppScript.Estrangement();
    }
}
