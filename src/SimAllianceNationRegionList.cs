/*
 * Builds a parameter-free request to the AllianceNationRegionList endpoint. Its reply is tagged
 * SimAllianceRegionList, the type whose list SimRegionListResponse reads.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class SimAllianceNationRegionList
{ 
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )
    {
        string url = ServerComWork.stBaseURL + "AllianceNationRegionList.do";
        WWWForm form = new WWWForm();
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceRegionList, isTerminator );
        return res;
    }
}
