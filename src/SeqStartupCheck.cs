/*
 * Runs the startup check against the auth server. callDelegate posts the language and check code
 * with isThroughError set, and Parse reads the reply into Response.data. A -4 result carries
 * maintenance details instead of startup data, and a success also stores the invite URL in
 * AppGlobal.
 */
using UnityEngine;
using System;     

public class SeqStartupCheck
{
	protected static string getURL()
	{
        string url = ServerComWork.stAuthURL + "common/StartUpCheck.do";
        return url;
	}
	
	protected static WWWForm getForm( int lang, string ccode )
    {
        WWWForm form = new WWWForm();

        form.AddField( "language", lang.ToString() );
        form.AddField( "check_code", ccode );

        return form;
    }
    
    public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate edlgt, int lang, string ccode )
    {
        string url = getURL();
        
        WWWForm form = getForm( lang, ccode );
        
        // isThroughError is set only for this request.
        ServerWebRequest sw_req = new ServerWebRequest( url, form, ServerComWork.hsHeader,
            dlgt, ServerConst.RESPONSE_TYPE.SeqStartupCheck,
            isTerminator: isTerminator, edlgt: edlgt, isThroughError: true);
        return sw_req;
    }

    public static void Parse( string jstr, SeqStartupCheck.Response resp)
    {
        try
        {
            ServerSimpleJSON ss_decoder = new ServerSimpleJSON( jstr, true );
			System.Collections.Generic.Dictionary<string, object> dic = ss_decoder.parse();

			// res_code
			int res_code = ServerUtility.CheckResultCode( dic, resp );
			if (res_code != 0)
			{
				// Code -4 reads error_msg and copies the url list into maintenance_url, one string
				// per entry; any other non-zero code returns with data untouched.
				if (res_code == -4) {
					resp.data.error_msg = Convert.ToString( dic["error_msg"] );
					System.Collections.Generic.List<object> tmp_list = dic["url"] as System.Collections.Generic.List<object>;
					resp.data.maintenance_url = new string[tmp_list.Count];
					for( int i=0; i<tmp_list.Count; i++ )
					{
						resp.data.maintenance_url[i] = Convert.ToString( tmp_list[i] );
					}
        		}
				return;
			}

			resp.data.is_starting = Convert.ToInt32( dic["is_starting"] );
        	// message and redirect_url are read only when is_starting is 0; otherwise they keep
        	// their defaults.
        	if(resp.data.is_starting == 0)
			{
				resp.data.message	  = Convert.ToString( dic["message"] );
				resp.data.redirect_url	  = Convert.ToString( dic["redirect_url"] );
			}
			resp.data.url          = Convert.ToString( dic["url"] );
			// url_full falls back to the url value when the key is absent.
			resp.data.url_full     = dic.ContainsKey("url_full") ? Convert.ToString( dic["url_full"] ) : resp.data.url;
			resp.data.sancon_flg   = Convert.ToInt32( dic["sancon_flg"] );
			// valon_flg is read from the demon_flg key.
			resp.data.valon_flg    = Convert.ToInt32( dic["demon_flg"] );
			// kc1_flg adds origin times 1 and inherit times 2, each only if its key is present;
			// e.g. both flags at 1 give 3, and inherit alone gives 2.
			resp.data.kc1_flg = 0;
			if(dic.ContainsKey ("kingdomconquest_origin_flg")){
				resp.data.kc1_flg      += Convert.ToInt32( dic["kingdomconquest_origin_flg"] )*1;
			}
			if(dic.ContainsKey ("kingdomconquest_inherit_flg")){
				resp.data.kc1_flg      += Convert.ToInt32( dic["kingdomconquest_inherit_flg"] )*2;
			}
        	AppGlobal.m_invite_url = Convert.ToString( dic["invite_url"] );
		}

        catch (Exception e)
        {
            resp.error = e != null ? e.Message : null;
            return;
        }
    }

	public class Response : CIResponse {
		public SEQ_StartupCheck data;
    	/// <summary>
    	/// Creates data so Parse can write into it; unlike the other responses, res_code and error
    	/// are not set here.
    	/// </summary>
    	public Response() {
    		data = new SEQ_StartupCheck();
    	}
    }
}
