/*
 * Builds the confirmation for a multi-present claim with the same fields as SimPresentMultiGet,
 * posted to PresentMultiGetConfirm.do; an empty array still sends type, and a null array throws at
 * present_id.Length.
 */
using WWWForm = UnityEngine.WWWForm;

public class SimPresentMultiGetConfirm
{
	static public ServerWebRequest callDelegate( 
		bool isTerminator, 	                // ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		int type, int[] present_id )
	{
		string strServerUrl = ServerComWork.stBaseURL + "PresentMultiGetConfirm.do";
		
		WWWForm form = new WWWForm();
		
		form.AddField("type", type);
		for(int i=0;i<present_id.Length;i++){
			form.AddField("present_id", present_id[i]);
		}

		ServerWebRequest req = new ServerWebRequest(
			strServerUrl, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimPresentMultiGetConfirm,
			isTerminator);
		
		return req;
	}
	
}
