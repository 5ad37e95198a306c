/*
 * Builds the request for an alliance's member list, posting alliance_id to the AllianceMember
 * endpoint, with the reply tagged SimAllianceMember.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class SimAllianceMember
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id )
    {
        string url = ServerComWork.stBaseURL + "AllianceMember.do";
        WWWForm form = new WWWForm();
        form.AddField( "alliance_id", alliance_id );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceMember, isTerminator );
        return res;
    }
}
