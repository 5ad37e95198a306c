/*
 * Builds the request that asks the WorldBbsTranslate endpoint to translate one message. It posts
 * thread_id, message_id and integer source and target language codes.
 * SimAllianceWorldBbsTranslateResponse reads back the translated body.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;


public class SimAllianceWorldBbsTranslate
{
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id, int message_id, int lang_from, int lang_to )
    {
        string url = ServerComWork.stBaseURL + "WorldBbsTranslate.do";
        WWWForm form = new WWWForm();
        form.AddField( "thread_id", thread_id );
        form.AddField( "message_id", message_id );
        // lang_from and lang_to are sent as integers; this method does not map them to language
        // names.
        form.AddField( "lang_from", lang_from );
        form.AddField( "lang_to", lang_to );
        ServerWebRequest res = new ServerWebRequest( url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsTranslate, isTerminator );
        return res;
    }
}
