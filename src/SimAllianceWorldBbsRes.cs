/*
 * Builds the request that posts a reply body to an existing thread via the WorldBbsRes endpoint.
 * Its response class ignores the reply content.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;


public class SimAllianceWorldBbsRes
{
    /// <summary>
    /// thread_id selects the thread being answered and body is the reply text; neither is validated
    /// here.
    /// </summary>
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id, string body )
    {
        string url = ServerComWork.stBaseURL + "WorldBbsRes.do";
        WWWForm form = new WWWForm();
        form.AddField( "thread_id", thread_id );
        form.AddField( "body", body );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsRes, isTerminator );
        return res;
    }
}

public class SimAllianceWorldBbsResResponse : CIResponse
{
    public SimAllianceWorldBbsResResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    /// <summary>
    /// Always returns true; res_code and error hold the outcome.
    /// </summary>
    public bool Parse(Dictionary<string, object> dict)
    {
        return true;
    }
}
