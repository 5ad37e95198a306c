/*
 * Builds the request that starts an arena battle against to_user_id, posting cp_flag alongside, to
 * the ArenaBattle endpoint.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;


public class SimArenaBattle
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int to_user_id, int cp_flag )
    {
        string url = ServerComWork.stBaseURL + "ArenaBattle.do";
        WWWForm form = new WWWForm();
        form.AddField( "to_user_id", to_user_id );
        // cp_flag is passed as an integer; its meaning is decided by the server.
        form.AddField( "cp_flag", cp_flag );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimArenaBattle, isTerminator );
        return res;
    }
}
