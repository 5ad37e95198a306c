/*
 * Prefetch hooks for a bulletin board's top list, keyed on the BBS transition like the thread
 * prefetch but with a fourth case. When AppGlobal's join-manage mode is on, Parse and Error write
 * to s_Result_join_manage instead of a board slot. Call picks one of the three board requests by
 * transition. Parse and Error test their branches in the same order, join-manage first, so a
 * result and an error for one request land in the same slot.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using AllianceBBS;

public static class CAllianceBBS_TOPPrefetch
{
    public static CNetBBSRequest s_Result = null;
    public static AllianceJoinBBS.CNetJoinBBSRequest s_Result_join = null;
    public static AllianceWorldBBS.CNetWorldBBSRequest s_Result_world = null;
    /// <summary>
    /// Filled only while join-manage mode is on, and cleared by Reset in that mode or by a full
    /// reset.
    /// </summary>
    public static AllianceBBSJoinManage.CNetBBSJoinManageRequest s_Result_join_manage = null;
    public static void Reset(bool reset_all = false)
    {
        // reset_all clears every slot, join-manage included; otherwise join-manage mode clears
        // only its own slot and returns.
        if (reset_all)
        {
            s_Result_join_manage = null;
        }
        else if (AppGlobal.GetBBSJoinManageMode())
        {
            // Example: reset_all false, join-manage on and transition WorldBBS clears only
            // s_Result_join_manage, and s_Result_world survives.
            s_Result_join_manage = null;
            return;
        }

        AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
        // The reset_all test is repeated here because a full reset falls through to these checks
        // as well.
        if (reset_all || transition == AppGlobal.BBSTransition.Normal)
        {
            s_Result = null;
        }
        if (reset_all || transition == AppGlobal.BBSTransition.AllianceJoinBBS)
        {
            s_Result_join = null;
        }
        if (reset_all || transition == AppGlobal.BBSTransition.WorldBBS)
        {
            s_Result_world = null;
        }
    }
    public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
    {
        if (AppGlobal.GetBBSJoinManageMode())
        {
        }

        AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
        // Any transition other than AllianceJoinBBS or WorldBBS falls through to the normal
        // alliance board request.
        if (transition == AppGlobal.BBSTransition.AllianceJoinBBS)
        {
            return SimAllianceJoinBbs.callDelegate
            (
                    true
                ,   RecvWebResponseRoot
            );
        }
        else if (transition == AppGlobal.BBSTransition.WorldBBS)
        {
            return SimAllianceWorldBbs.callDelegate
            (
                    true
                ,   RecvWebResponseRoot
            );
        }

        return SimAllianceBbs.callDelegate
        (
                true
            ,   RecvWebResponseRoot
        );
    }

    public static CIResponse Parse(Dictionary<string, object> dict)
    {
        // Join-manage mode takes priority over the transition when choosing the slot.
        if (AppGlobal.GetBBSJoinManageMode())
        {
            s_Result_join_manage = new AllianceBBSJoinManage.CNetBBSJoinManageRequest();
            s_Result_join_manage.Parse(dict);
            return s_Result_join_manage.GetCIResponse();
        }

        AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
        if (transition == AppGlobal.BBSTransition.AllianceJoinBBS)
        {
            s_Result_join = new AllianceJoinBBS.CNetJoinBBSRequest();
            s_Result_join.Parse(dict);
            return s_Result_join.GetCIResponse();
        }
        else if (transition == AppGlobal.BBSTransition.WorldBBS)
        {
            s_Result_world = new AllianceWorldBBS.CNetWorldBBSRequest();
            s_Result_world.Parse(dict);
            return s_Result_world.GetCIResponse();
        }
        
        s_Result = new CNetBBSRequest();
        s_Result.Parse(dict);
        return s_Result.GetCIResponse();
    }

    public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
    {
        // The early return keeps a join-manage error from also overwriting a board slot.
        if (AppGlobal.GetBBSJoinManageMode())
        {
            s_Result_join_manage = new AllianceBBSJoinManage.CNetBBSJoinManageRequest();
            // res_code -1 marks a fatal error and 1 a non-fatal one, as in the board branches
            // below.
            s_Result_join_manage.res_code = ((isFatal == true) ? -1 : 1);
            s_Result_join_manage.error = ServerConst.GetUnknownErrorMessage();
            return;
        }

        AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
        if (transition == AppGlobal.BBSTransition.AllianceJoinBBS)
        {
            s_Result_join = new AllianceJoinBBS.CNetJoinBBSRequest();
            s_Result_join.res_code = ((isFatal == true) ? -1 : 1);
            s_Result_join.error = ServerConst.GetUnknownErrorMessage();
        }
        else if (transition == AppGlobal.BBSTransition.WorldBBS)
        {
            s_Result_world = new AllianceWorldBBS.CNetWorldBBSRequest();
            s_Result_world.res_code = ((isFatal == true) ? -1 : 1);
            s_Result_world.error = ServerConst.GetUnknownErrorMessage();
        }
        else
        {
            s_Result = new CNetBBSRequest();
            s_Result.res_code = ((isFatal == true) ? -1 : 1);
            s_Result.error = ServerConst.GetUnknownErrorMessage();
        }
    }
}
