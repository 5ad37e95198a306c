/*
 * Builds the request that posts a user_id to the AllianceMemberBanishExec endpoint, tagged with
 * the banish-exec response type. The paired response class reads nothing from the reply, so its
 * outcome rests on res_code and error.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;


public class SimAllianceMemberBanishExec
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int user_id )
    {
        string url = ServerComWork.stBaseURL + "AllianceMemberBanishExec.do";
        WWWForm form = new WWWForm();
        form.AddField( "user_id", user_id );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceMemberBanishExec, isTerminator );
        return res;
    }
}

public class SimAllianceMemberBanishExecResponse : CIResponse
{
    public SimAllianceMemberBanishExecResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    /// <summary>
    /// Always returns true without reading dict, so the return value says nothing about whether the
    /// server succeeded.
    /// </summary>
    public bool Parse(Dictionary<string, object> dict)
    {
        return true;
    }
}
