/*
 * Builds a parameter-free request to the AllianceMemberBanishMenu endpoint. Its response class
 * hands the reply to AllianceUtility.Parse_SIM_AllianceMenu. That is the same helper the subleader
 * menu reply uses, so both replies produce a SIM_AllianceMemberMenu.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class SimAllianceMemberBanishMenu
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )
    {
        string url = ServerComWork.stBaseURL + "AllianceMemberBanishMenu.do";
        WWWForm form = new WWWForm();
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceMemberBanishMenu, isTerminator );
        return res;
    }
}

public class SimAllianceMemberBanishMenuResponse : CIResponse
{
    public SIM_AllianceMemberMenu data;
    public SimAllianceMemberBanishMenuResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    
    /// <summary>
    /// The helper assigns data through its out parameter; every call replaces whatever data held
    /// before.
    /// </summary>
    public void Parse(Dictionary<string, object> dict)
    {
        AllianceUtility.Parse_SIM_AllianceMenu( dict, out data );
    }
}
