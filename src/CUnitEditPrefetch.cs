/*
 * Builds the prefetch request for the unit edit screen and parses its reply into a shared static
 * result. Call reads the march info in AppGlobal to get a target field id and a dungeon flag, then
 * passes them with the caller's response delegate to SimUnitEditStarter.CallDelegate. When the
 * reply arrives, Parse fills s_Result from the response dictionary, and Reset clears it so a later
 * screen does not read stale data.
 */
using System;
using System.Collections.Generic;


public static class CUnitEditPrefetch
{
    public static SIM_MonsterView s_Result = null;
    public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
    {
        int to_field_id = 0;
        int type = 0;
        {
            var info = AppGlobal.fieldToUnitMarchInfo;
            AppGlobal.fieldToUnitMarchInfo = info;
            // With no march info, both values stay 0, so the request goes out for field id 0 with
            // dungeon false.
            if( info != null )
            {
                to_field_id = Convert.ToInt32(info.to_field_id);
                type =  Convert.ToInt32( info.type );
            }
        }
        // Any nonzero type counts as a dungeon: type 2 gives dungeon true, and type 0 gives false.
        return SimUnitEditStarter.CallDelegate(
            true, 
            RecvWebResponseRoot,
            null,
            to_field_id,                                                                    // int to_field_id
        0 == type ? false : true,                                       // bool dungeon
        false
        );
    }

    /// <summary>unit_editレスポンスの解析</summary>
    /// <param name="dict">レスポンスデータ</param>
    /// <returns>リザルトオブジェクト</returns>
    public static CIResponse Parse(Dictionary<string, object> dict)
    {
        CIResponse ret = new CIResponse();
        // The result code stays 0 unless parsing throws, in which case it becomes 1 and the
        // exception message is carried in error.
        ret.res_code = 0;
        try
        {
            ServerUtility.Parse_SIM_MonsterView( dict , out s_Result );
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogWarning("Exception=" + e);
            ret.res_code = 1;
            if (e != null)
            {
                ret.error = e.Message;
            }
            else
            {
                ret.error = null;
            }
        }

        return ret;
    }
    
    public static void Reset()
    {
        s_Result = null;
    }
}
