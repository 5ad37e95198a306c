/*
 * Builds the request that posts one alliance_id to the AllianceManageSlaveRelease endpoint, tagged
 * with its matching response type. The paired response class has a Parse that reads nothing from
 * the reply. Its outcome therefore rests only on res_code and error, which its constructor sets to
 * 0 and empty.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class SimAllianceManageSlaveRelease
{
    /// <summary>
    /// Only assembles the URL and form here; isTerminator and dlgt pass unchanged into the
    /// ServerWebRequest constructor.
    /// </summary>
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id )
    {
        string url = ServerComWork.stBaseURL + "AllianceManageSlaveRelease.do";
        WWWForm form = new WWWForm();
        form.AddField( "alliance_id", alliance_id );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceManageSlaveRelease, isTerminator );
        return res;
    }
}

public class SimAllianceManageSlaveReleaseResponse : CIResponse
{
    public SimAllianceManageSlaveReleaseResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    public void Parse( Dictionary<string, object> dict )
    {
    }
}
