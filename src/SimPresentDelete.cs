/*
 * Posts PresentDelete.do with one present_id field per array entry in array order; an empty array
 * sends an empty form, and a null array throws at present_id.Length.
 */
using WWWForm = UnityEngine.WWWForm;

public class SimPresentDelete
{
	static public ServerWebRequest callDelegate( 
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		int[] present_id )
	{
		string strServerUrl = ServerComWork.stBaseURL + "PresentDelete.do";
		
		WWWForm form = new WWWForm();
		
		for(int i=0;i<present_id.Length;i++){
			form.AddField("present_id", present_id[i]);
		}

		ServerWebRequest req = new ServerWebRequest(
			strServerUrl, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimPresentDelete,
			isTerminator);
		
		return req;
	}
	
}
