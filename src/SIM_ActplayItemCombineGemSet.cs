/*
 * Sets a gem on an item. callDelegate posts item_id and gem_type, and the response's Parse reads
 * the returned inventory and the red, green and blue gem counts.
 */
using UnityEngine;

public class SimActplayItemCombineGemSet : MonoBehaviour
{
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int item_id, int gem_type )
	{
		string url = ServerComWork.stBaseURL + "ActplayItemCombineGemSet.do";
		
		WWWForm form = new WWWForm();
		// A negative item_id sends an empty form, which drops gem_type too, because both fields
		// are added only together.
		if( item_id >= 0 ) {
			form.AddField("item_id",item_id);
			form.AddField("gem_type",gem_type);
		}
		
		ServerWebRequest sw_req = new ServerWebRequest( url, form, ServerComWork.hsHeader,
			dlgt, ServerConst.RESPONSE_TYPE.SimActplayItemCombineGemSet,
			isTerminator: isTerminator );
		return sw_req;
	}
}

public class SIM_ActplayItemCombineGemSet {
	public SIM_Inventory inventory;
	public int gem_red;
	public int gem_green;
	public int gem_blue;
};

public class SimActplayItemCombineGemSetResponse : CIResponse {
	public SIM_ActplayItemCombineGemSet data;

	public SimActplayItemCombineGemSetResponse() {
		res_code = 0;
		error = string.Empty;
	}

	public void Parse( System.Collections.Generic.Dictionary<string,object> dict ) {
		data = new SIM_ActplayItemCombineGemSet();
		// If inventory is not a nested object, the as-cast yields null and that null is passed on
		// to Parse_SIM_Inventory; a missing key throws instead.
		System.Collections.Generic.Dictionary<string, object> inv_list = dict["inventory"] as System.Collections.Generic.Dictionary<string, object>;
		ServerUtility.Parse_SIM_Inventory( inv_list, out data.inventory);
		data.gem_blue = System.Convert.ToInt32( dict["gem_blue"] );
		data.gem_green = System.Convert.ToInt32( dict["gem_green"] );
		data.gem_red = System.Convert.ToInt32( dict["gem_red"] );
	}
};
