/*
 * Requests one page of the present list with its sort and filter settings. page is sent only when
 * above zero, while sort_key, sort_type, filter_key and filter_rarity are always sent.
 */
using WWWForm = UnityEngine.WWWForm;

public class SimPresentList
{
    static public ServerWebRequest callDelegate(
		bool isTerminator, 	                // ターミネートフラグ
		ServerWebRequest.ResponseDelegate dlgt,
        int page,
        int sort_key,
        int sort_type,
        int filter_key,
        int filter_rarity
	) {
        string strServerUrl = ServerComWork.stBaseURL + "PresentList.do";

        WWWForm form = new WWWForm();
		
		// Page 3 adds page=3, while page 0 or a negative page sends only the four sort and filter
		// fields.
		if(page > 0){
        	form.AddField("page", page);
		}
		
		form.AddField("sort_key", sort_key);
        form.AddField("sort_type", sort_type);
		
		form.AddField("filter_key", filter_key);
        form.AddField("filter_rarity", filter_rarity);

		ServerWebRequest req = new ServerWebRequest(
			strServerUrl, form, ServerComWork.hsHeader, dlgt,
			ServerConst.RESPONSE_TYPE.SimPresentList,
			isTerminator);
		
		return req;
	}
}
