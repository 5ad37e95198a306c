/*
 * Posts an item id and slot to the ActplayItemCombineMonsterClear endpoint, and the response's
 * Parse reads back the returned inventory. The request is tagged with the
 * SimActplayItemCombineMenu response type.
 */
using UnityEngine;

public class SimActplayItemCombineMonsterClear : MonoBehaviour
{
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int item_id , int slot )
	{
		string url = ServerComWork.stBaseURL + "ActplayItemCombineMonsterClear.do";
		
		WWWForm form = new WWWForm();
		// A negative item_id sends an empty form, because slot is added only together with
		// item_id.
		if( item_id >= 0 ) {
			form.AddField("item_id", item_id.ToString() );
			form.AddField("slot", slot.ToString() );
		}
		
		ServerWebRequest sw_req = new ServerWebRequest( url, form, ServerComWork.hsHeader,
			dlgt, ServerConst.RESPONSE_TYPE.SimActplayItemCombineMenu,
			isTerminator: isTerminator );
		return sw_req;
	}
}

public class SIM_ActplayItemCombineMonsterClear {
	public SIM_Inventory inventory;
};

public class SimActplayItemCombineMonsterClearResponse : CIResponse {
	public SIM_ActplayItemCombineMonsterClear data;

	public SimActplayItemCombineMonsterClearResponse() {
		res_code = 0;
		error = string.Empty;
	}

	public void Parse( System.Collections.Generic.Dictionary<string,object> dict ) {
		data = new SIM_ActplayItemCombineMonsterClear();
		// The inventory key must hold a nested object for the cast to give a non-null dictionary.
		System.Collections.Generic.Dictionary<string, object> inv_list = dict["inventory"] as System.Collections.Generic.Dictionary<string, object>;
		ServerUtility.Parse_SIM_Inventory( inv_list, out data.inventory);
	}
};
