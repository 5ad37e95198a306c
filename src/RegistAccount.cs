/*
 * Registers an account on the base URL. getForm collects the serial, world, account id and
 * password from ServerComWork together with the confirmation password, language and device type,
 * and callDelegate sends them. Parse reads the new user id, host names, port and serial from the
 * reply into a RegistAccountResponse.
 */
using System;
using UnityEngine;

public class RegistAccount
{
    protected static string getURL()
    {
        string url = ServerComWork.stBaseURL + "RegistAccount.do";
        return url;
    }

    protected static WWWForm getForm( string confirm_password )
    {
        WWWForm form = new WWWForm();
        // Language is read once and sent as its integer value; device type is sent as the int
        // UserPrefs returns.
        var lang       = ServerComWork.UserPrefs.GetLanguage();
        int deviceType = ServerComWork.UserPrefs.GetDeviceType();
        string stCheck = string.Empty;

        stCheck += "serial_id" + "=" + ServerComWork.serialID;
        form.AddField( "serial_id", ServerComWork.serialID );
        stCheck += "&" + "world_id" + "=" + ServerComWork.worldID;
        form.AddField( "world_id", ServerComWork.worldID );
        stCheck += "kc_id" + "=" + ServerComWork.stKCID;
        form.AddField( "kc_id", ServerComWork.stKCID );
        stCheck += "&" + "password" + "=" + ServerComWork.stPassword;
        form.AddField( "password", ServerComWork.stPassword );
        stCheck += "&" + "confirm_password" + "=" + confirm_password;
        // confirm_password is the only value taken from the caller; every other field comes from
        // shared state, so ServerComWork must hold the account details before this call.
        form.AddField( "confirm_password", confirm_password );
        stCheck += "language" + "=" + lang;
        form.AddField( "language", (int)lang );
		
		stCheck += "device_type" + "=" + deviceType;
		form.AddField( "device_type", deviceType );
        
        return form;
    }
    
    public static ServerWebRequest callDelegate(bool isTerminator, string confirm_password, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null)
    {
        string url = getURL();
        
        WWWForm form = getForm( confirm_password );
        
        ServerWebRequest sw_req = new ServerWebRequest(url, form, ServerComWork.hsHeader,
                                                     dlgt, ServerConst.RESPONSE_TYPE.RegistAccount,
                                                     isTerminator: isTerminator, edlgt: edlgt);
                                                             
        return sw_req;
    }

    /// <summary>
    /// On success user_id, sim_fqdn, act_fqdn, act_port and serial_id are read; on failure CheckResultCode has already filled resp.
    /// </summary>
    public static void Parse(string jstr, RegistAccountResponse resp)
    {
        string cur_prs_key = "unknown";
        try
        {
            ServerSimpleJSON ss_decoder = new ServerSimpleJSON( jstr, true );
            System.Collections.Generic.Dictionary<string, object> dic = ss_decoder.parse();
            
            if (ServerUtility.CheckResultCode( dic, resp ) != 0) {
                return;
            }

            // user_id
            cur_prs_key = "user_id";
            resp.m_data.user_id = Convert.ToInt32(dic[cur_prs_key]);
            // sim_fqdn
            cur_prs_key = "sim_fqdn";
            resp.m_data.sim_fqdn = Convert.ToString(dic[cur_prs_key]);
            // act_fqdn
            cur_prs_key = "act_fqdn";
            resp.m_data.act_fqdn = Convert.ToString(dic[cur_prs_key]);
            // act_port
            cur_prs_key = "act_port";
            // act_port is stored as a string, not converted to a number.
            resp.m_data.act_port = Convert.ToString(dic[cur_prs_key]);
            // serial_id
            cur_prs_key = "serial_id";
            resp.m_data.serial_id = Convert.ToString(dic[cur_prs_key]);
        }
        catch (Exception e)
        {
            // Only the message is kept in resp.error, and fields read before the failure stay set
            // in m_data.
            resp.error = e != null ? e.Message : null;
            return;
        }
    }
}
