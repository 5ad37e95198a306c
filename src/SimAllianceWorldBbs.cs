/*
 * Builds a parameter-free request to the WorldBbs endpoint for the thread list, tagged so
 * SimAllianceWorldBbsResponse handles the reply.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class SimAllianceWorldBbs
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )
    {
        string url = ServerComWork.stBaseURL + "WorldBbs.do";
        WWWForm form = new WWWForm();
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbs, isTerminator );
        return res;
    }
}
