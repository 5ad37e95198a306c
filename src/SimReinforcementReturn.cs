/*
 * Builds the reinforcement return post and reads its reply. callDelegate sends field_id and
 * unit_idx as text to ReinforcementReturn.do and tags the request RESPONSE_TYPE.SimUnitTaskView.
 * The nested Response.Parse takes raw JSON text and reads only res_code and error_msg.
 */
using System.Collections.Generic;
using WWWForm = UnityEngine.WWWForm;


public class SimReinforcementReturn
{
	static public ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, 
		int field_id, int unit_idx )
	{
		string strServerUrl = ServerComWork.stBaseURL + "ReinforcementReturn.do";
	
		WWWForm form = new WWWForm();

	    form.AddField("field_id", field_id.ToString());
	    form.AddField("unit_idx", unit_idx.ToString());
	
		ServerWebRequest req = new ServerWebRequest(
			strServerUrl, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimUnitTaskView,
			isTerminator);

		return req;
	}

public class Response : CIResponse
{
	public Response() : base()
	{
		res_code = 0;
		error = string.Empty;
	}
	
	public void Parse(string jstr)
	{
		try
		{
	        ServerSimpleJSON js = new ServerSimpleJSON(jstr);
	        Dictionary<string, object> dict = js.parse();
	
	        int err = System.Convert.ToInt32(dict["res_code"]);
	        // A non-zero res_code stores the code and prepared message; a zero code leaves both at
	        // their constructor values.
	        if (err != 0) {
	            res_code = err;
	            error = ServerUtility.PrepareErrorMessage(System.Convert.ToString(dict["error_msg"]));
				return;
	        }
		}
		catch (System.Exception e)
		{
            // An exception, such as a missing res_code key, only sets error and leaves res_code as
            // it was.
            if (e != null) {
                error = e.Message;
            } else {
                error = null;
            }
		}
	}
}


}
