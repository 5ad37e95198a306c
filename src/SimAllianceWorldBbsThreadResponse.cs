/*
 * Turns one page of a thread reply into a SIM_AllianceWorldBbsThread. The public Parse copies
 * thread_id, subject and the current and maximum page numbers. It then sizes messages from the
 * "messages" list and fills each slot through the per-message Parse. Every key read here is
 * required, and each call replaces data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceWorldBbsThreadResponse : CIResponse
{
    public SIM_AllianceWorldBbsThread  data;
    public SimAllianceWorldBbsThreadResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /// <summary>
    /// Builds a new Message in the caller's array slot from seven required keys.
    /// </summary>
    public void Parse( Dictionary<string, object> dict, out SIM_AllianceWorldBbsThread.Message message )
    {
        message                     = new SIM_AllianceWorldBbsThread.Message();
        // The field is named msg_idt but the reply key is "msg_id"; changing either side breaks
        // the match.
        message.msg_idt             = Convert.ToInt32( dict[ "msg_id" ] );
        message.seq                 = Convert.ToInt32( dict[ "seq" ] );
        message.body                = Convert.ToString( dict[ "body" ] );
        message.create_tm           = Convert.ToInt64( dict[ "create_tm" ] );
        message.create_user_id      = Convert.ToInt32( dict[ "create_user_id" ] );
        message.create_user_name    = Convert.ToString( dict[ "create_user_name" ] );
        message.del_enable_flg      = Convert.ToInt32( dict[ "del_enable_flg" ] );
    }

    public void Parse( Dictionary<string, object> dict )
    {
        data                        = new SIM_AllianceWorldBbsThread();
        data.thread_id              = Convert.ToInt32( dict[ "thread_id" ]);
        data.subject                = Convert.ToString( dict[ "subject" ]);
        data.page_current           = Convert.ToInt32( dict[ "page_current" ]);
        data.page_max               = Convert.ToInt32( dict[ "page_max" ]);

        // A missing "messages" key throws and a non-list yields null before Count; an empty list
        // gives a zero-length messages array.
        List<object> arr            = dict["messages"] as List<object>;
        int        length           = arr.Count;
        data.messages               = new SIM_AllianceWorldBbsThread.Message[length];
        for( int i = 0; i < length; i ++ )
        {
            var sub = arr[i] as Dictionary<string, object>;
            Parse( sub, out data.messages[i] );
        }
    }
}
