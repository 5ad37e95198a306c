/*
 * Builds the request for one page of a thread, posting thread_id and page to the WorldBbsThread
 * endpoint. SimAllianceWorldBbsThreadResponse handles the reply.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class SimAllianceWorldBbsThread
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id, int page )
    {
        string url = ServerComWork.stBaseURL + "WorldBbsThread.do";
        WWWForm form = new WWWForm();
        form.AddField( "thread_id", thread_id );
        form.AddField( "page", page );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsThread, isTerminator );
        return res;
    }
}
