/*
 * Turns the arena reply into a SIM_Arena. The top-level info and is_ngz keys are required. The
 * duel, raid, debris and exam sections are each parsed only when present, otherwise they stay
 * null. The two overloads are chosen by the static type of the out field. debris_info, a
 * SIM_DebrisInfo, goes to the first overload; the other three go to the second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimArenaResponse : CIResponse
{
    public SIM_Arena data;
    public SimArenaResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /// <summary>
    /// Chosen only for debris_info, because an out argument must match the parameter type exactly.
    /// It also reads has_debris, and a reply lacking that key throws.
    /// </summary>
    public void Parse(Dictionary<string, object> dict, out SIM_Arena.SIM_DebrisInfo info )
    {
        info            = new SIM_Arena.SIM_DebrisInfo();

        info.is_open    = Convert.ToInt32( dict[ "is_open" ] );
        // _event starts at 0 here; only the exam section overwrites it afterwards.
        info._event     = 0;
        info.info       = Convert.ToString( dict[ "info" ] );
        info.free_num   = Convert.ToInt32( dict[ "free_num" ] );
        info.cp_num     = Convert.ToInt32( dict[ "cp_num" ] );
        info.has_debris = Convert.ToInt32( dict[ "has_debris" ] );
    }

    /// <summary>
    /// Shared by duel, raid and exam sections; it reads five keys and fixes _event at 0.
    /// </summary>
    public void Parse(Dictionary<string, object> dict, out SIM_Arena.SIM_ModeInfo info )
    {
        info = new SIM_Arena.SIM_ModeInfo();

        info.is_open    = Convert.ToInt32( dict[ "is_open" ] );
        info._event     = 0;
        info.info       = Convert.ToString( dict[ "info" ] );
        info.free_num   = Convert.ToInt32( dict[ "free_num" ] );
        info.cp_num     = Convert.ToInt32( dict[ "cp_num" ] );
    }

    public void Parse( Dictionary<string, object> dict )
    {
        data                        = new SIM_Arena();
        data.info                   = Convert.ToString( dict[ "info" ] );
        data.is_ngz = Convert.ToInt32( dict[ "is_ngz" ] );

        if ( dict.ContainsKey( "duel_info" ) )
        {
            var sub1 = dict["duel_info"] as Dictionary<string, object>;
            // sub1 is null if duel_info is not a dictionary, and the overload's first indexer
            // access would then throw.
            Parse( sub1, out data.duel_info );
        }
        
        if ( dict.ContainsKey( "raid_info" ) )
        {
            Dictionary<string, object> sub = dict[ "raid_info" ] as Dictionary<string, object>;
            Parse( sub, out data.raid_info );
        }
        
        if ( dict.ContainsKey( "debris_info" ) )
        {
            Dictionary<string, object> sub = dict[ "debris_info" ] as Dictionary<string, object>;
            Parse( sub, out data.debris_info );
        }

        if ( dict.ContainsKey( "exam_info" ) )
        {
            Dictionary<string, object> sub = dict[ "exam_info" ] as Dictionary<string, object>;
            Parse( sub, out data.exam_info );
            // Only exam_info reads "event". It runs after Parse because Parse resets _event to 0,
            // and it throws if the key is missing.
            data.exam_info._event = Convert.ToInt32( sub[ "event" ] );
        }
    }
}
