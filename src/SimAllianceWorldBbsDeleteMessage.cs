/*
 * Builds the request that posts a msg_id to the WorldBbsDeleteMessage endpoint. Its response class
 * does not read the reply, and its Parse always returns true.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class SimAllianceWorldBbsDeleteMessage
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int msg_id )
    {
        string url = ServerComWork.stBaseURL + "WorldBbsDeleteMessage.do";
        WWWForm form = new WWWForm();
        // The form key is "msg_id", the same key the thread reply uses for each message's id.
        form.AddField( "msg_id", msg_id );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsDeleteMessage, isTerminator );
        return res;
    }
}

public class SimAllianceWorldBbsDeleteMessageResponse : CIResponse
{
    public SimAllianceWorldBbsDeleteMessageResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    /// <summary>
    /// Returns true without inspecting dict; res_code and error carry success or failure.
    /// </summary>
    public bool Parse( Dictionary<string, object> dict )
    {
        return true;
    }
}
