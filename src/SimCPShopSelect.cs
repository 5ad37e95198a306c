/// <summary>
/// Builds the CpShopSelect request with an empty form and parses the reply into SIM_CPShopSelect: a
/// cp value plus one CPShopListItem per entry of cp_shop_list. The one-argument Parse reads cp,
/// sizes the array from the list, and calls the item overload for each entry in order.
/// </summary>
public class SimCPShopSelect
{
	public SimCPShopSelect() {}

	static public ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string URL = ServerComWork.stBaseURL + "CpShopSelect.do";
		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();

		// This response type is the CpShopSelect one.
		var wr = new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimCPShopSelect, isTerminator);
		return wr;
	}
}

public class SIM_CPShopSelect
{

	public int							cp;
	public CPShopListItem[]				cp_shop_list;

	public SIM_CPShopSelect() {}

	public class CPShopListItem
	{
		public string		item_name;			// : 課金アイテム名
		public int			retail_price;		// : 課金アイテム価格

		public CPShopListItem() {}
	}
}

public class SimCPShopSelectResponse : CIResponse
{
	public SIM_CPShopSelect data;

	public SimCPShopSelectResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	public void	Parse(System.Collections.Generic.Dictionary<string, object> dict,
		out SIM_CPShopSelect.CPShopListItem listitem)
	{
		// Both item_name and retail_price are required, or the indexer throws
		// KeyNotFoundException.
		listitem = new SIM_CPShopSelect.CPShopListItem();
		listitem.item_name		= System.Convert.ToString(dict["item_name"]);
		listitem.retail_price	= System.Convert.ToInt32(dict["retail_price"]);
	}

	public void	Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		// A new SIM_CPShopSelect replaces data on every call.
		data = new SIM_CPShopSelect();
		data.cp = System.Convert.ToInt32(dict["cp"]);

		// cp_shop_list must be present and must be a List<object>; each element is cast to a
		// dictionary and parsed into the matching array slot.
		var list = dict["cp_shop_list"] as System.Collections.Generic.List<object>;
		int num = list.Count;
		data.cp_shop_list = new SIM_CPShopSelect.CPShopListItem[num];
		for (int i = 0; i < num; ++i)
		{
			System.Collections.Generic.Dictionary<string, object> dict_sub
				= list[i] as System.Collections.Generic.Dictionary<string, object>;
			Parse(dict_sub, out data.cp_shop_list[i]);
		}
	}
}
