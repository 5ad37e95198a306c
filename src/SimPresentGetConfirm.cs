/*
 * Builds the confirmation step for taking one present: the same type and present_id fields as
 * SimPresentGet, posted to PresentGetConfirm.do under RESPONSE_TYPE.SimPresentGetConfirm.
 */
using WWWForm = UnityEngine.WWWForm;

public class SimPresentGetConfirm
{
	static public ServerWebRequest callDelegate( 
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		int type, 
		int present_id )
	{
		string strServerUrl = ServerComWork.stBaseURL + "PresentGetConfirm.do";
		
		WWWForm form = new WWWForm();
		
		form.AddField("type", type);
		form.AddField("present_id", present_id);

		ServerWebRequest req = new ServerWebRequest(
			strServerUrl, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimPresentGetConfirm,
			isTerminator);
		
		return req;
	}
	
}
