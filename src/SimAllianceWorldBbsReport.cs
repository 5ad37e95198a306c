/*
 * Builds the request that posts a thread_id and message_id pair to the board's notice endpoint,
 * tagged SimAllianceWorldBbsReport. The paired response class's Parse is empty, leaving only
 * res_code and error as the outcome.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;


public class SimAllianceWorldBbsReport
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id, int message_id )
    {
        // The endpoint path is WorldBbsNotice.do, while the class and the response type use the
        // Report name.
        string url = ServerComWork.stBaseURL + "WorldBbsNotice.do";
        WWWForm form = new WWWForm();
        form.AddField( "thread_id", thread_id );
        form.AddField( "message_id", message_id );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsReport, isTerminator );
        return res;
    }
}

public class SimAllianceWorldBbsReportResponse : CIResponse
{
    public SimAllianceWorldBbsReportResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    /// <summary>
    /// Reads nothing; data from the reply is discarded.
    /// </summary>
    public void Parse( Dictionary<string, object> dict )
    {
    }
}
