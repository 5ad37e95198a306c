/*
 * Sends a logout request with an empty form to the base URL, and through the nested Response reads
 * only the result code of the reply.
 */
using UnityEngine;
using System;

public class BasePlayerLogout
{
	public class Response : CIResponse {
		public Response() {
    		res_code = 0;
			error = string.Empty;
		}

		public void Parse(string jstr)
		{
			try
			{
				ServerSimpleJSON decoder = new ServerSimpleJSON(jstr, true);
				System.Collections.Generic.Dictionary<string, object> dic = decoder.parse();

				// res_code
				int res_code = Convert.ToInt32(dic["res_code"]);
				// Only a failure code is recorded; on success res_code stays 0 and error stays
				// empty, which is how a successful logout appears to callers.
				if (res_code != 0)
				{
					this.res_code = res_code;
					this.error = ServerUtility.PrepareErrorMessage(Convert.ToString(dic["error_msg"]));
					return;
				}
			}
			catch (Exception e)
			{
				error = e != null ? e.Message : null;
				return;
			}

    		return;
		}
    }

	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate error_dlgt = null )
	{
		string url = ServerComWork.stBaseURL + "Logout.do";

		WWWForm form = new WWWForm();

		ServerWebRequest sw_req = new ServerWebRequest( url, form, ServerComWork.hsHeader,
			dlgt, ServerConst.RESPONSE_TYPE.BasePlayerLogout,
			isTerminator: isTerminator, edlgt: error_dlgt );

		return sw_req;
	}
}
