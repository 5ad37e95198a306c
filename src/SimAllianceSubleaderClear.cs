/*
 * Builds a parameter-free request to the AllianceSubleaderClear endpoint. The paired response
 * class never reads the reply, so its Parse result carries no information beyond returning true.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;


public class SimAllianceSubleaderClear
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )
    {
        string url = ServerComWork.stBaseURL + "AllianceSubleaderClear.do";
        WWWForm form = new WWWForm();
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceSubleaderClear, isTerminator );
        return res;
    }
}

public class SimAllianceSubleaderClearResponse : CIResponse
{
    public SimAllianceSubleaderClearResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    /// <summary>
    /// Returns true unconditionally; callers must rely on res_code and error for the outcome.
    /// </summary>
    public bool Parse(Dictionary<string, object> dict)
    {
        return true;
    }
}
