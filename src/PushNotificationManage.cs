/*
 * Posts the account id and language to the auth server's push notification management endpoint.
 * The ServerWebRequest is tagged with the PushNotificationManage response type, and the reply goes
 * to the given delegates.
 */
using UnityEngine;

public class PushNotificationManage : MonoBehaviour
{
    protected static string getURL()
    {
        return ServerComWork.stAuthURL + "common/PushNotificationManage.do";
    }

    protected static WWWForm getForm( string kcid, int lang )
    {
        WWWForm form = new WWWForm();
        form.AddField("kc_id",    kcid);
        // language is sent as its decimal string rather than as an int field.
        form.AddField("language", lang.ToString());
        return form;
    }

    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, string kcid, int lang )
    {
        string url = getURL();
        WWWForm form = getForm(kcid, lang);
        ServerWebRequest sw_req = new ServerWebRequest( url, form, ServerComWork.hsHeader,
            dlgt, ServerConst.RESPONSE_TYPE.PushNotificationManage,
            isTerminator: isTerminator, edlgt: edlgt );
        return sw_req;
    }
}
