/*
 * Prefetch hooks for a bulletin board thread. The BBS transition stored in AppGlobal picks which
 * of three boards is requested, parsed and stored: alliance join, world, or the normal alliance
 * board. Call requests the current thread through the matching callDelegate, using thread_id from
 * that board's context. Parse builds the matching request object from the response dictionary and
 * keeps it in its static slot, and Error fills that slot with an error result. Reset clears only
 * the current board's slot unless reset_all is set.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using AllianceBBS;

public static class CAllianceBBS_ContentPrefetch
{
    /// <summary>
    /// One slot per board; each is null until Parse or Error fills it and again after Reset clears
    /// it.
    /// </summary>
    public static CNetBBSThreadRequest s_Result = null;
	public static AllianceJoinBBS.CNetBBSThreadRequest s_Result_join = null;
    public static AllianceWorldBBS.CNetBBSThreadRequest s_Result_world = null;
    public static void Reset(bool reset_all = false)
    {
        AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
        // Example: with transition WorldBBS and reset_all false only s_Result_world is cleared;
        // with reset_all true all three are.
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
        AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
        // Any transition other than AllianceJoinBBS or WorldBBS, Normal included, falls through to
        // the normal alliance board.
        if (transition == AppGlobal.BBSTransition.AllianceJoinBBS)
        {
            return SimAllianceJoinBbsThread.callDelegate
            (
                    true
                ,   RecvWebResponseRoot
                ,   AllianceJoinBBSContextScript.s_Thread.thread_id
                , 1
            );
        }

        if (transition == AppGlobal.BBSTransition.WorldBBS)
        {
            return SimAllianceWorldBbsThread.callDelegate
            (
                    true
                ,   RecvWebResponseRoot
                ,   AllianceWorldBBSContextScript.s_Thread.thread_id
                , 1
            );
        }

        return SimAllianceBbsThread.callDelegate
        (
                true
            ,   RecvWebResponseRoot
            ,   AllianceBBSContextScript.s_Thread.thread_id
            , 1
        );
    }
    /// <summary>
    /// The transition must still match the one seen by Call, since Parse reads it again to choose
    /// the slot and the request type.
    /// </summary>
    public static CIResponse Parse(Dictionary<string, object> dict)
    {
        AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
        if (transition == AppGlobal.BBSTransition.AllianceJoinBBS)
        {
            s_Result_join = new AllianceJoinBBS.CNetBBSThreadRequest();
            s_Result_join.Parse(dict);
            return s_Result_join.GetCIResponse();
        }
        else if (transition == AppGlobal.BBSTransition.WorldBBS)
        {
            s_Result_world = new AllianceWorldBBS.CNetBBSThreadRequest();
            s_Result_world.Parse(dict);
            return s_Result_world.GetCIResponse();
        }

        s_Result = new CNetBBSThreadRequest();
        s_Result.Parse(dict);
        return s_Result.GetCIResponse();
    }
    /// <summary>
    /// Writes an error result into the slot Parse would have filled, so readers of that slot get a
    /// result either way.
    /// </summary>
    public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
    {
        AppGlobal.BBSTransition transition = AppGlobal.GetBBSTransition();
        if (transition == AppGlobal.BBSTransition.AllianceJoinBBS)
        {
            s_Result_join = new AllianceJoinBBS.CNetBBSThreadRequest();
            // res_code -1 marks a fatal error and 1 a non-fatal one, paired with the generic
            // unknown-error message.
            s_Result_join.res_code = ((isFatal == true) ? -1 : 1);
            s_Result_join.error = ServerConst.GetUnknownErrorMessage();
        }
        else if (transition == AppGlobal.BBSTransition.WorldBBS)
        {
            s_Result_world = new AllianceWorldBBS.CNetBBSThreadRequest();
            s_Result_world.res_code = ((isFatal == true) ? -1 : 1);
            s_Result_world.error = ServerConst.GetUnknownErrorMessage();
        }
        else
        {
            s_Result = new CNetBBSThreadRequest();
            s_Result.res_code = ((isFatal == true) ? -1 : 1);
            s_Result.error = ServerConst.GetUnknownErrorMessage();
        }
    }
}
