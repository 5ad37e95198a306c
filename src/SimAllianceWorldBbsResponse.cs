/*
 * Turns the board's decoded reply into a SIM_AllianceWorldBbs. The public Parse reads the optional
 * is_leader flag, then sizes threads from the "threads" list. It fills each slot through the
 * per-thread Parse, which requires all eight keys. Each call to the public Parse replaces data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceWorldBbsResponse : CIResponse
{
    public SIM_AllianceWorldBbs data;
    public SimAllianceWorldBbsResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    /// <summary>
    /// Builds a new Thread and writes it into the caller's array slot; a missing key throws
    /// KeyNotFoundException.
    /// </summary>
    public void Parse( Dictionary<string, object> dict, out SIM_AllianceWorldBbs.Thread threads )
    {
        threads                = new SIM_AllianceWorldBbs.Thread();
        threads.thread_id      = Convert.ToInt32( dict[ "thread_id" ] );
        threads.subject        = Convert.ToString( dict[ "subject" ] );
        threads.response_count = Convert.ToInt32( dict[ "response_count" ]);
        threads.update_tm      = Convert.ToInt64( dict["update_tm"] );
        threads.update_user_name= Convert.ToString( dict["update_user_name"]);
        threads.create_tm       = Convert.ToInt64( dict["create_tm"] );
        threads.create_user_name= Convert.ToString( dict["create_user_name"] );
        threads.del_enable_flg  = Convert.ToInt32( dict[ "del_enable_flg" ] );
    }
    public void Parse( Dictionary<string, object> dict )
    {
        data = new SIM_AllianceWorldBbs();
        // is_leader is optional; without it the field keeps the int default 0.
        if ( dict.ContainsKey( "is_leader" ) )
        {
            data.is_leader = Convert.ToInt32( dict[ "is_leader" ] );
        }
        // Unlike is_leader, "threads" is mandatory: a missing key throws and a non-list gives
        // null, so Count fails. An empty list gives zero threads.
        List<object> arr    = dict["threads"] as List<object>;
        int        length   = arr.Count;
        data.threads        = new SIM_AllianceWorldBbs.Thread[length];
        for( int i = 0; i < length; i ++ )
        {
            var sub         = arr[i] as Dictionary<string, object>;
            Parse( sub, out data.threads[i] );
        }
    }
}
