/*
 * Builds a parameter-free request to the AllianceSubleaderMenu endpoint. Its response class parses
 * the reply with the same AllianceUtility helper as the banish menu, so both yield the same
 * SIM_AllianceMemberMenu shape.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;


public class SimAllianceSubleaderMenu
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )
    {
        string url = ServerComWork.stBaseURL + "AllianceSubleaderMenu.do";
        WWWForm form = new WWWForm();
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceSubleaderMenu, isTerminator );
        return res;
    }
}

public class SimAllianceSubleaderMenuResponse : CIResponse
{
    public SIM_AllianceMemberMenu  data;

    public SimAllianceSubleaderMenuResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /// <summary>
    /// Delegates entirely to Parse_SIM_AllianceMenu, which sets data through its out parameter.
    /// </summary>
    public void Parse(Dictionary<string, object> dict)
    {
        AllianceUtility.Parse_SIM_AllianceMenu( dict, out data );
    }
}
