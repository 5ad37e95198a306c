/*
 * Requests the inventory for one category and parses the reply. callDelegate posts the category,
 * and SimActplayInventoryResponse.Parse builds an SIM_ActplayInventory from the counts and,
 * through ServerUtility, the ware inventory.
 */
using UnityEngine;

public class SimActplayInventory : MonoBehaviour
{
	public static ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt , int category )
	{
		string url = ServerComWork.stBaseURL + "ActplayInventory.do";
		
		WWWForm form = new WWWForm();
		form.AddField("category", category);
		
		ServerWebRequest sw_req = new ServerWebRequest( url, form, ServerComWork.hsHeader,
			dlgt, ServerConst.RESPONSE_TYPE.SimActplayInventory,
			isTerminator: isTerminator );
		return sw_req;
	}
}

public class SIM_ActplayInventory {
	public SIM_WareInventory inventory;
	public int item_num;			// 保持武具数
	public int item_max;			// 武具最大保持条件 > 保持武具数 [0-100]
	public int blacksmith_rate;		// 武器屋成功確率
};

public class SimActplayInventoryResponse : CIResponse {
	public SIM_ActplayInventory data;

	public SimActplayInventoryResponse() {
		res_code = 0;
		error = string.Empty;
	}

	/// <summary>
	/// data is null until Parse runs, and a missing count key throws out of Parse because it has no
	/// catch.
	/// </summary>
	public void Parse( System.Collections.Generic.Dictionary<string,object> dict ) {
		data = new SIM_ActplayInventory();
		data.item_num = System.Convert.ToInt32( dict["item_num"] );
		data.item_max = System.Convert.ToInt32( dict["item_max"] );
		data.blacksmith_rate = System.Convert.ToInt32( dict["blacksmith_rate"] );

		// 消費されるアイテムの情報が得られる時
		if (dict.ContainsKey("consume_list") ){
			// The key test only picks which ServerUtility parser fills data.inventory; both
			// parsers receive the whole dictionary.
			ServerUtility.Parse_SIM_ActplayInventoryConsumeItem(dict, out data.inventory);
		}else{
			ServerUtility.Parse_SIM_ActplayInventory(dict, out data.inventory);
		}

	}
};
