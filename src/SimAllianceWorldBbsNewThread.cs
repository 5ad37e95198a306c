/*
 * Builds the request that opens a new board thread by posting a subject and a first body to the
 * WorldBbsNewThread endpoint. The paired response class does not parse the reply.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class SimAllianceWorldBbsNewThread
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, string subject, string body )
    {
        string url = ServerComWork.stBaseURL + "WorldBbsNewThread.do";
        WWWForm form = new WWWForm();
        // Both strings are posted as given; no emptiness or length check happens before sending.
        form.AddField( "subject", subject );
        form.AddField( "body", body );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsNewThread, isTerminator );
        return res;
    }
}

public class SimAllianceWorldBbsNewThreadResponse : CIResponse
{
    public SimAllianceWorldBbsNewThreadResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    /// <summary>
    /// Returns true regardless of the reply; the new thread's id is not read back here.
    /// </summary>
    public bool Parse(Dictionary<string, object> dict)
    {
        return true;
    }
}
