/*
 * Static fields pass an alliance id and a board thread from one scene to another.
 */
using UnityEngine;

[AddComponentMenu("")]
public static class AllianceBBSContextScript 
{
    // シーン間受け渡しデータ（同盟IDの渡し＋スレッドの渡し）
    static            int s_RequestAllianceID = -1;

    public static global::SIM_AllianceBbs.Thread s_Thread;

    public static void SendAllianceID(int allianceID)
    {
        s_RequestAllianceID = allianceID;
    }
    public static int RecvAllianceID()
    {
        // Reading consumes the value: after SendAllianceID(5), the first RecvAllianceID returns 5
        // and the next returns -1.
        int alliance_id = s_RequestAllianceID;
        s_RequestAllianceID = -1;
        return alliance_id;
    }
}
