/*
 * Builds the request that posts the chosen user_id to the AllianceSubleaderSet endpoint. The
 * paired response class ignores the reply body and reports true from Parse.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;


public class SimAllianceSubleaderSet
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int user_id )
    {
        string url = ServerComWork.stBaseURL + "AllianceSubleaderSet.do";
        WWWForm form = new WWWForm();
        // Only the user_id is sent; the alliance is not posted with this request.
        form.AddField( "user_id", user_id );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceSubleaderSet, isTerminator );
        return res;
    }
}

public class SimAllianceSubleaderSetResponse : CIResponse
{
    public SimAllianceSubleaderSetResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    /// <summary>
    /// Unconditionally true; res_code and error hold the real result.
    /// </summary>
    public bool Parse(Dictionary<string, object> dict)
    {
        return true;
    }
}
