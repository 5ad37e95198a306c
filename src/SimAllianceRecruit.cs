/*
 * Builds the request that posts an integer flag to the AllianceRecruit endpoint, with the reply
 * tagged SimAllianceRecruit. SimAllianceRecruitResponse reads recruit_flg back from that reply.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class SimAllianceRecruit
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int flag )
    {
        string url = ServerComWork.stBaseURL + "AllianceRecruit.do";
        WWWForm form = new WWWForm();
        form.AddField( "flag", flag );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceRecruit, isTerminator );
        return res;
    }
}
