/*
 * Requests item combination data. callDelegate posts the base item and the material unique ids,
 * and the response's Parse reads the item lists before and after via
 * ServerUtility.Parse_SIM_ItemList.
 */
using UnityEngine;

public class SimActplayItemCombineMenu : MonoBehaviour
{
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int base_id ,int[] uniq_id )
	{
		string url = ServerComWork.stBaseURL + "ActplayItemCombineMenu.do";
		
		WWWForm form = new WWWForm();
		form.AddField("base_uniq_id",base_id);
		// Only positive ids are sent, each under the repeated uniq_id name, while base_uniq_id is
		// always sent; e.g. {5, 0, 7} sends uniq_id 5 and uniq_id 7.
		for(int i=0; i<uniq_id.Length;i++) {
			if(uniq_id[i] > 0) {
				form.AddField("uniq_id",uniq_id[i]);
			}
		}
		
		ServerWebRequest sw_req = new ServerWebRequest( url, form, ServerComWork.hsHeader,
			dlgt, ServerConst.RESPONSE_TYPE.SimActplayItemCombineMenu,
			isTerminator: isTerminator );
		return sw_req;
	}
}

public class SIM_ActplayItemCombineMenu {
	public SIM_ItemList weaponBefore;
	public SIM_ItemList weaponAfter;
};

public class SimActplayItemCombineMenuResponse : CIResponse {
	public SIM_ActplayItemCombineMenu data;

	public SimActplayItemCombineMenuResponse() {
		res_code = 0;
		error = string.Empty;
	}

	public void Parse( System.Collections.Generic.Dictionary<string,object> dict ) {
		data = new SIM_ActplayItemCombineMenu();
		// Both item_before and item_after must be present, because a missing key throws out of
		// Parse.
		System.Collections.Generic.Dictionary<string, object> item_before = dict["item_before"] as System.Collections.Generic.Dictionary<string, object>;
		ServerUtility.Parse_SIM_ItemList( item_before, out data.weaponBefore );

		System.Collections.Generic.Dictionary<string, object> item_after = dict["item_after"] as System.Collections.Generic.Dictionary<string, object>;
		ServerUtility.Parse_SIM_ItemList( item_after, out data.weaponAfter );
	}
};
