/*
 * Registers a user name for an account. The form combines the caller's name and serial id with the
 * stored user id and language, callDelegate posts it to the base URL, and Parse reads only user_id
 * back into a RegistUserResponse.
 */
using UnityEngine;
using System;     

public class RegistUser
{
    protected static string getURL()
    {
        string url = ServerComWork.stBaseURL + "RegistUser.do";
        return url;
    }

    protected static WWWForm getForm(string userName, string serial_id)
    {
        WWWForm form = new WWWForm();
        var lang       = ServerComWork.UserPrefs.GetLanguage();
        string stCheck = string.Empty;

        stCheck += "serial_id"  + "=" + serial_id;
        // serial_id comes from the parameter, not from ServerComWork.serialID as in account
        // registration, while user_id is the stored ServerComWork.userID.
        form.AddField( "serial_id",  serial_id );
        stCheck += "&" + "user_id" + "=" + ServerComWork.userID;
        form.AddField( "user_id", ServerComWork.userID );
        stCheck += "&" + "name" + "=" + userName;
        form.AddField( "name", userName );
        stCheck += "language" + "=" + lang;
        form.AddField( "language", (int)lang );

        return form;
    }
    
    public static ServerWebRequest callDelegate(bool isTerminator, string userName, string serial_id, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {
        string url = getURL();
        
        WWWForm form = getForm(userName, serial_id);
        
        ServerWebRequest sw_req = new ServerWebRequest(url, form, ServerComWork.hsHeader,
                                                     dlgt, ServerConst.RESPONSE_TYPE.RegistUser,
                                                     isTerminator: isTerminator, edlgt: edlgt);
        return sw_req;
    }
    
    public static void Parse(string jstr, RegistUserResponse resp)
    {
        string cur_prs_key = "unknown";
        try
        {
            ServerSimpleJSON ss_decoder = new ServerSimpleJSON( jstr, true );
            System.Collections.Generic.Dictionary<string, object> dic = ss_decoder.parse();
            
            // On a non-zero result code parsing stops and m_data.user_id keeps its default; an
            // exception instead leaves only its message in resp.error.
            if (ServerUtility.CheckResultCode( dic, resp ) != 0) {
                return;
            }
            
            // user_id
            cur_prs_key = "user_id";
            resp.m_data.user_id = Convert.ToInt32(dic[cur_prs_key]);
        }
        catch (Exception e)
        {
            resp.error = e != null ? e.Message : null;
            return;
        }
    }
}
