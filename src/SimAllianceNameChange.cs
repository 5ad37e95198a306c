/*
 * Builds the request that posts a new alliance name to the AllianceNameChange endpoint. The paired
 * response class ignores the reply body and returns true from Parse.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class SimAllianceNameChange
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, string name )
    {
        string url = ServerComWork.stBaseURL + "AllianceNameChange.do";
        WWWForm form = new WWWForm();
        // The name is posted exactly as passed; no trimming, length or empty check happens here.
        form.AddField( "name", name );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceNameChange, isTerminator );
        return res;
    }
}

public class SimAllianceNameChangeResponse : CIResponse
{
    public SimAllianceNameChangeResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    public bool Parse(Dictionary<string, object> dict)
    {
        // Always true regardless of dict; success must be judged from res_code and error.
        return true;
    }
}
