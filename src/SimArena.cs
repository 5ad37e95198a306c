/*
 * Builds a parameter-free request to the Arena endpoint, tagged so SimArenaResponse parses the
 * per-mode arena state.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;


public class SimArena
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )
    {
        string url = ServerComWork.stBaseURL + "Arena.do";
        WWWForm form = new WWWForm();
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimArena, isTerminator );
        return res;
    }
}
