/*
 * Posts PresentGet.do with type and present_id for a single present, tagged
 * RESPONSE_TYPE.SimPresentGet, with no error delegate.
 */
using WWWForm = UnityEngine.WWWForm;

public class SimPresentGet
{
	static public ServerWebRequest callDelegate( 
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		int type, 
		int present_id )
	{
		string strServerUrl = ServerComWork.stBaseURL + "PresentGet.do";
		
		WWWForm form = new WWWForm();
		
		form.AddField("type", type);
		form.AddField("present_id", present_id);

		ServerWebRequest req = new ServerWebRequest(
			strServerUrl, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimPresentGet,
			isTerminator);
		
		return req;
	}
	
}
