/*
 * Claims several presents in one post: type goes once, then one present_id per element, so type 2
 * with {5, 9} sends type=2, present_id=5, present_id=9.
 */
using WWWForm = UnityEngine.WWWForm;

public class SimPresentMultiGet
{
	static public ServerWebRequest callDelegate( 
		bool isTerminator, 	// ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
		int type, int[] present_id )
	{
		string strServerUrl = ServerComWork.stBaseURL + "PresentMultiGet.do";
		
		WWWForm form = new WWWForm();
		
		form.AddField("type", type);
		for(int i=0;i<present_id.Length;i++){
			form.AddField("present_id", present_id[i]);
		}

		ServerWebRequest req = new ServerWebRequest(
			strServerUrl, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimPresentMultiGet,
			isTerminator);
		
		return req;
	}
	
}
