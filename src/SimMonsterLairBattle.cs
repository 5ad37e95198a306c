/*
 * Builds the lair battle request and reads its reply. callDelegate posts field_id, tx, ty and
 * unit_idx as text to MonsterLairBattle.do. The nested Response.Parse takes raw JSON text rather
 * than a dictionary, checks res_code, and stores the win flag in m_WIn.
 */
using System.Collections.Generic;
using WWWForm = UnityEngine.WWWForm;


public class SimMonsterLairBattle
{

	static public ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, 
		int field_id, int tx, int ty, int unit_idx )
	{
		string strServerUrl = ServerComWork.stBaseURL + "MonsterLairBattle.do";
	
		WWWForm form = new WWWForm();
	
		form.AddField("field_id", field_id.ToString());
		form.AddField("tx", tx.ToString());
		form.AddField("ty", ty.ToString());
		form.AddField("unit_idx", unit_idx.ToString());
		
		ServerWebRequest req = new ServerWebRequest(
			strServerUrl, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimMonsterLairBattle,
			isTerminator);
	
		return req;
	}
	
	public class Response : CIResponse
	{
		public bool			m_WIn;
		
		public Response() : base()
		{
			res_code = 0;
			error = string.Empty;
			m_WIn = false;
		}
		
		public void Parse(string jstr)
		{
			try
			{
		        ServerSimpleJSON js = new ServerSimpleJSON(jstr);
		        Dictionary<string, object> dict = js.parse();
		
		        // A non-zero res_code stores the code and prepared message and returns early, so
		        // m_WIn keeps the false set in the constructor.
		        int err = System.Convert.ToInt32(dict["res_code"]);
		        if (err != 0) {
		            res_code = err;
		            error = ServerUtility.PrepareErrorMessage(System.Convert.ToString(dict["error_msg"]));
					return;
		        }
				
				// Any non-zero win counts as a win, so 1 or 2 gives true and 0 gives false; a
				// missing win key throws into the catch.
				m_WIn = (System.Convert.ToInt32(dict["win"]) != 0);
				
			}
			catch (System.Exception e)
			{
	            // A caught exception only sets error from its message, leaving res_code unchanged.
	            if (e != null) {
	                error = e.Message;
	            } else {
	                error = null;
	            }
			}
		}
	};
}
