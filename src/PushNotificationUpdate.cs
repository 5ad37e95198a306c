/*
 * Sends the account's push notification settings to the sim host: the language, one push_type
 * field per enabled bit and, when given, the device token encoded in Base64.
 */
using UnityEngine;
using System;     
 
public class PushNotificationUpdate : MonoBehaviour
{
    protected static string getURL()
    {
        string url = ServerComWork.stPrefixAuthURL + ServerComWork.stSimFqdn + "/socialsv/common/PushNotificationUpdate.do";
        return url;
    }

    protected static WWWForm getForm( string kcid, int lang, int type, byte[] token )
    {
        WWWForm form = new WWWForm();
        form.AddField("kc_id",    kcid);
        form.AddField("language", lang.ToString());

		// Bits 0 to 6 of type are each tested, and every set bit adds a push_type field holding
		// its index; e.g. type 5 (binary 101) sends push_type 0 and push_type 2, while higher bits
		// are ignored.
		for (int i = 0; i < 7; ++i) {
			if (( 1 << i & type) != 0) {
				form.AddField("push_type", i.ToString());
			}
		}

        if (token != null)
        {
            string strToken = Convert.ToBase64String(token);
            form.AddField("device_token", strToken);
        }

        return form;
    }
    
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, string kcid, int lang, int type, byte[] token )
    {
        string url = getURL();
        WWWForm form = getForm(kcid, lang, type, token);
        ServerWebRequest sw_req = new ServerWebRequest( url, form, ServerComWork.hsHeader,
            dlgt, ServerConst.RESPONSE_TYPE.PushNotificationUpdate,
            isTerminator: isTerminator, edlgt: edlgt );
        return sw_req;
    }

    public class Response : CIResponse {
        public Response() {
            
        }
    }
}
