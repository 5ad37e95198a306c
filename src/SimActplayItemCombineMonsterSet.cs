/*
 * Prepares server calls for combining a monster with an item, opening the equip menu and equipping
 * an item into a slot, and parses their replies into plain data holders. Each static callDelegate
 * joins ServerComWork.stBaseURL with an endpoint name and fills a WWWForm. It then returns a
 * ServerWebRequest built from that form, the shared header ServerComWork.hsHeader, the caller's
 * delegate, a response type tag and the isTerminator flag. Each response class sets res_code to 0
 * and error to empty on construction, and each Parse call replaces data with a new object.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/********************************
*キャラモン合成実行
*タイプ変更
********************************/
public class SimActplayItemCombineMonsterSet : MonoBehaviour
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
	                                            int item_id, int monster_id, int slot)
	{
		string url = ServerComWork.stBaseURL + "ActplayItemCombineMonsterSet.do";

		WWWForm wwwForm = new WWWForm();

		// A negative item_id leaves the form empty; otherwise all three fields go together, e.g.
		// item_id 3 adds item_id, monster_id and slot.
		if( item_id >= 0 ) {
			wwwForm.AddField("item_id",item_id);
			wwwForm.AddField("monster_id",monster_id);
			wwwForm.AddField("slot",slot);
		}

		ServerWebRequest ret = new ServerWebRequest(url, wwwForm,ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimActplayItemCombineGemSet,isTerminator);

		return ret;
	}
}



/// <summary>
/// Result holder for the combine call; the Parse below fills only inventory.
/// </summary>
public class SIM_ActplayItemCombineMonsterSet
{
	public SIM_Inventory inventory;
	public int res_code;
}


public class SimActplayItemCombineMonsterSetResponse : CIResponse
{
	public SIM_ActplayItemCombineMonsterSet data;
	public SimActplayItemCombineMonsterSetResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ActplayItemCombineMonsterSet();
		Dictionary<string, object> _d_inventory;
		// "inventory" must be present and hold a dictionary, or the lookup or the cast throws.
		_d_inventory = (Dictionary<string, object>) dict["inventory"];
		ServerUtility.Parse_SIM_Inventory(_d_inventory, out data.inventory);
	}

}


/////////////////////////////////////////////////////////////////////////////////////////////////////////////
// アクション装備メニュー
public class SimActplayItemEquipMenu : MonoBehaviour 
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, 
												int slot)
	{
		string url = ServerComWork.stBaseURL + "ActplayItemEquipMenu.do";
		
		WWWForm wwwForm = new WWWForm();

		// slot goes in as its decimal string, e.g. 2 becomes "2".
		wwwForm.AddField("slot", slot.ToString());

		ServerWebRequest ret = new ServerWebRequest(url, wwwForm,
													ServerComWork.hsHeader,
													dlgt, ServerConst.RESPONSE_TYPE.SimActplayItemEquipMenu, isTerminator);
		
		return ret;
	}
};

/////////////////////////////////////////////////////////////////////////////////////////////////////////////
// アクション装備メニュー データ
public class SIM_ActplayItemEquipMenu
{
	public SIM_UserData	user_data;			// ユーザーデータ
	public SIM_ItemList[]		equip_list;	// 装備アイテムリスト
	public SIM_ItemList[]		item_list;	// 装備させるアイテムリスト
}
public class SimActplayItemEquipMenuResponse : CIResponse {
	public SIM_ActplayItemEquipMenu data;
	public SimActplayItemEquipMenuResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ActplayItemEquipMenu();
		// ユーザーデータ
		Dictionary<string, object> _d_user_data;
		_d_user_data = (Dictionary<string, object>)dict["user_data"];
		// The helper receives both the nested "user_data" dictionary and the whole reply.
		ServerUtility.Parse_SIM_UserData(_d_user_data, dict, out data.user_data);
		// 装備アイテムリスト
		if(dict.ContainsKey("equip_item")) {
			// The reply key "equip_item" fills equip_list; if the key is absent, equip_list stays
			// null, and the same holds for item_list below.
			List<System.Object>	list_equip;
			list_equip = (List<System.Object>)dict["equip_item"];
			int equip_list_count = (int)list_equip.Count;
			// The array length matches the reply list, so an empty list gives a zero-length array
			// rather than null.
			data.equip_list = new SIM_ItemList[equip_list_count];
			for(int i = 0; i < equip_list_count; i++) {
				Dictionary<string, object> _d_equip;
				_d_equip = (Dictionary<string, object>)list_equip[i];
				ServerUtility.Parse_SIM_ItemList(_d_equip, out data.equip_list[ i ] );
			}
		}
		// 装備させるアイテムリスト
		if(dict.ContainsKey("item_list")) {
			List<System.Object>	list_item;
			list_item = (List<System.Object>)dict["item_list"];
			int item_list_count = (int)list_item.Count;
			data.item_list = new SIM_ItemList[item_list_count];
			for(int i = 0; i < item_list_count; i++) {
				Dictionary<string, object> _d_item;
				_d_item = (Dictionary<string, object>)list_item[i];
				ServerUtility.Parse_SIM_ItemList(_d_item, out data.item_list[ i ] );
			}
		}
	}
};

/////////////////////////////////////////////////////////////////////////////////////////////////////////////
// アクション装備実行
public class SimActplayItemEquipSet : MonoBehaviour 
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, 
												int slot, int uniq_id)
	{
		string url = ServerComWork.stBaseURL + "ActplayItemEquipSet.do";
		
		WWWForm wwwForm = new WWWForm();

		// A negative uniq_id leaves the form empty; slot is only added together with a uniq_id of
		// zero or more.
		if( uniq_id >= 0 ) {
			wwwForm.AddField("uniq_id", uniq_id.ToString());
			wwwForm.AddField("slot", slot.ToString());
		}	

		ServerWebRequest ret = new ServerWebRequest(url, wwwForm,
													ServerComWork.hsHeader,
													dlgt, ServerConst.RESPONSE_TYPE.SimActplayItemEquipSet, isTerminator);
		
		return ret;
	}
};

/////////////////////////////////////////////////////////////////////////////////////////////////////////////
// アクション装備実行 データ
public class SIM_ActplayItemEquipSet	{
	public SIM_Inventory	inventory;
}
public class SimActplayItemEquipSetResponse : CIResponse {
	public SIM_ActplayItemEquipSet data;
	public SimActplayItemEquipSetResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ActplayItemEquipSet();
	}
};
