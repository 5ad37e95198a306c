/*
 * Builds the request that posts a thread_id to the WorldBbsDeleteThread endpoint. The paired
 * response class leaves the reply unread, and its Parse always reports true.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;


public class SimAllianceWorldBbsDeleteThread
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id )
    {
        string url = ServerComWork.stBaseURL + "WorldBbsDeleteThread.do";
        WWWForm form = new WWWForm();
        // thread_id is the value each Thread carries from the board list reply.
        form.AddField( "thread_id", thread_id );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsDeleteThread, isTerminator );
        return res;
    }
}

public class SimAllianceWorldBbsDeleteThreadResponse : CIResponse
{
    public SimAllianceWorldBbsDeleteThreadResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    /// <summary>
    /// Always true; the server's verdict is only in res_code and error.
    /// </summary>
    public bool Parse(Dictionary<string, object> dict)
    {
        return true;
    }
}
