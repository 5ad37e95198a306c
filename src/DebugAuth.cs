/*
 * Authenticates the account against the auth server. getForm gathers the world id, account id,
 * password, build version and invite parameters, call or callDelegate send them, and close parses
 * the reply into a DebugAuthResponse. A completed request also clears the stored invite code and
 * reinitialises AppGlobal, so close has side effects beyond building the response.
 */
using UnityEngine;
using System;

public class DebugAuth
{
    protected static string getURL()
    {
        string url = ServerComWork.stAuthURL + "common/Auth.do";
		return url;
    }
    
    protected static WWWForm getForm()
    {
        WWWForm form = new WWWForm();
		
		string stCheck = string.Empty;

		stCheck += "world_id" + "=" + ServerComWork.worldID.ToString();
        form.AddField("world_id", ServerComWork.worldID.ToString());
        
        if (ServerComWork.IsURLEncoding == true)
		{
			stCheck += "&" + "kc_id" + "=" + WWW.EscapeURL(ServerComWork.stKCID);
			form.AddField("kc_id", WWW.EscapeURL(ServerComWork.stKCID));
		}
		else
		{
			stCheck += "&" + "kc_id" + "=" + ServerComWork.stKCID;
			form.AddField("kc_id", ServerComWork.stKCID);
		}
		
		stCheck += "&" + "password" + "=" + ServerComWork.stPassword;
        form.AddField("password", ServerComWork.stPassword);

		// check_code is the build version string from BundleInfo.
		string check_code = BundleInfo.GetBuildVersion();
		form.AddField("check_code", check_code);


		// cid and serial come from the invite parameters held by NativeService and are added
		// unconditionally, even when empty.
		string cid = NativeService.GetInviteParamCid();
		string serial = NativeService.GetInviteParamSerial();

        form.AddField("cid", cid);
        form.AddField("serial", serial);

		return form;
	}

    public static ServerWebRequest call( bool isTerminator, MonoBehaviour cb_script, string ivk_mthd )
    {
        string url = getURL();

        WWWForm form = getForm();

        ServerWebRequest sw_req = new ServerWebRequest( url, form, ServerComWork.hsHeader,
            cb_script, ivk_mthd, ServerConst.RESPONSE_TYPE.DebugAuth,
            isTerminator: isTerminator );
        return sw_req;
    }
    
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt = null )
    {
    	string url = getURL();
    	
        WWWForm form = getForm();
    	  
    	ServerWebRequest sw_req = new ServerWebRequest( url, form, ServerComWork.hsHeader,
            dlgt, ServerConst.RESPONSE_TYPE.DebugAuth,
            isTerminator: isTerminator, edlgt: edlgt );
        return sw_req;
    }

    public static void Parse( string jstr, DebugAuthResponse resp )
    {
        string cur_prs_key = "unknown";
        try
        {
            ServerSimpleJSON ss_decoder = new ServerSimpleJSON( jstr, true );
			System.Collections.Generic.Dictionary<string, object> dic = ss_decoder.parse();

            // A non-zero result from CheckResultCode, which is given resp, stops parsing with
            // m_debugAuth left at its defaults.
            if (ServerUtility.CheckResultCode( dic, resp ) != 0) {
                return;
            }

            // is_new_user
            cur_prs_key = "is_new_user";
            // is_new_user is kept as the int the server sent, not turned into a bool.
            int is_new_user = Convert.ToInt32( dic[cur_prs_key] );
            resp.m_debugAuth.is_new_user = is_new_user;
            // sim_fqdn
            cur_prs_key = "sim_fqdn";
            resp.m_debugAuth.sim_fqdn = Convert.ToString( dic[cur_prs_key] );
            // act_fqdn
            cur_prs_key = "act_fqdn";
            resp.m_debugAuth.act_fqdn = Convert.ToString( dic[cur_prs_key] );
            // user_id
            cur_prs_key = "user_id";
            resp.m_debugAuth.user_id = Convert.ToInt32( dic[cur_prs_key] );
            // serial_id
            cur_prs_key = "serial_id";
            resp.m_debugAuth.serial_id = Convert.ToString( dic[cur_prs_key] );
        }
        catch (Exception e)
        {
            resp.error = e != null ? e.Message : null;
            return;
        }
    }
    
    public static DebugAuthResponse close( ServerWebRequest req )
    {
    	DebugAuthResponse resp = new DebugAuthResponse();
        	
    	// Only transport success is checked here, so the invite code is cleared and AppGlobal.Init
    	// runs even when Parse recorded a server error or an exception.
    	if( req.isDone == true && req.error == null ){
          
    	    Parse( req.stReturn, resp );
    	    NativeService.ClearInviteCode();

			string cid = NativeService.GetInviteParamCid();
			string serial = NativeService.GetInviteParamSerial();
			AppGlobal.Init();
    	    
    	}else{
    		resp.error = req.error;
    	}
    	
    	return resp;
    }
}
