/*
 * Builds the web requests and decodes the JSON replies for shop packs, pack gacha, the special
 * shop and support ranks. Each request class posts a WWWForm to an endpoint under
 * ServerComWork.stBaseURL, using ServerComWork.hsHeader. It returns a ServerWebRequest tagged with
 * a RESPONSE_TYPE value, which selects the response type to use. Each response class derives from
 * CIResponse, starts with res_code 0 and an empty error, and maps a decoded dictionary into SIM_
 * data objects through Parse. Several responses reuse SimShopPack.Parse, SimShopInfomation.Parse
 * and the ServerUtility resource and monster parsers. Required keys are read with the indexer, and
 * optional keys are checked with ContainsKey and given defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimShopPack
{
	public SimShopPack () {}

	/// <summary>
	/// Fills a new SIM_ShopPack from one pack dictionary. It reads three parallel groups of fields
	/// (g1, g2, g3) with the same keys and the same defaults. Any key read without a ContainsKey
	/// guard must be present, or the Dictionary indexer throws KeyNotFoundException.
	/// </summary>
	public static void Parse(Dictionary<string, object> dict, out SIM_ShopPack data)
	{
		data = new SIM_ShopPack();
		data.id = Convert.ToInt32(dict["id"]);
		data.level = Convert.ToInt32(dict["level"]);
		data.g1_type = Convert.ToInt32(dict["g1_type"]);
		data.g1_ticket_type = Convert.ToInt32(dict["g1_ticket_type"]);
		data.g1_point_base = Convert.ToInt32(dict["g1_point_base"]);
		data.g1_point = Convert.ToInt32(dict["g1_point"]);
		data.g1_multi_num = Convert.ToInt32(dict["g1_multi_num"]);
		// card_num is optional and falls back to 1 when the server omits it.
		data.g1_card_num = dict.ContainsKey("g1_card_num") ? Convert.ToInt32(dict["g1_card_num"]) : 1;
		data.g1_button_name = Convert.ToString(dict["g1_button_name"]);
		// When ticket_name is absent, the button name already read on the line above is reused.
		// For example, a pack with only g1_button_name gets that same string in g1_ticket_name, so
		// the button name must be read first.
		data.g1_ticket_name = dict.ContainsKey("g1_ticket_name") ? Convert.ToString(dict["g1_ticket_name"]) : data.g1_button_name;
		data.g1_ticket_num = Convert.ToInt32(dict["g1_ticket_num"]);

		data.g2_type = Convert.ToInt32(dict["g2_type"]);
		data.g2_ticket_type = Convert.ToInt32(dict["g2_ticket_type"]);
		data.g2_point_base = Convert.ToInt32(dict["g2_point_base"]);
		data.g2_point = Convert.ToInt32(dict["g2_point"]);
		data.g2_multi_num = Convert.ToInt32(dict["g2_multi_num"]);
		data.g2_card_num = dict.ContainsKey("g2_card_num") ? Convert.ToInt32(dict["g2_card_num"]) : 1;
		data.g2_button_name = Convert.ToString(dict["g2_button_name"]);
		data.g2_ticket_name = dict.ContainsKey("g2_ticket_name") ? Convert.ToString(dict["g2_ticket_name"]) : data.g2_button_name;
		data.g2_ticket_num = Convert.ToInt32(dict["g2_ticket_num"]);

		data.g3_type = Convert.ToInt32(dict["g3_type"]);
		data.g3_ticket_type = Convert.ToInt32(dict["g3_ticket_type"]);
		data.g3_point_base = Convert.ToInt32(dict["g3_point_base"]);
		data.g3_point = Convert.ToInt32(dict["g3_point"]);
		data.g3_multi_num = Convert.ToInt32(dict["g3_multi_num"]);
		data.g3_card_num = dict.ContainsKey("g3_card_num") ? Convert.ToInt32(dict["g3_card_num"]) : 1;
		data.g3_button_name = Convert.ToString(dict["g3_button_name"]);
		data.g3_ticket_name = dict.ContainsKey("g3_ticket_name") ? Convert.ToString(dict["g3_ticket_name"]) : data.g3_button_name;
		data.g3_ticket_num = Convert.ToInt32(dict["g3_ticket_num"]);

		data.status = Convert.ToInt32(dict["status"]);
		data.ticket_num = Convert.ToInt32(dict["ticket_num"]);
		data.is_ticket_only = Convert.ToInt32(dict["is_ticket_only"]);
		data.message = Convert.ToString(dict["message"]);
		data.name = Convert.ToString(dict["name"]);
		data.image = Convert.ToString(dict["image"]);
		// term_message and is_box are optional and default to an empty string and 0.
		data.term_message = dict.ContainsKey("term_message") ? Convert.ToString(dict["term_message"]) : string.Empty;
		data.is_box = dict.ContainsKey("is_box") ? Convert.ToInt32(dict["is_box"]) : 0;
	}
}

public class SimShopInfomation
{
	public SimShopInfomation () {}
	
	/// <summary>
	/// Reads the three message strings of one info entry into a new SIM_ShopInformation. The
	/// shop-pack gacha and special-shop responses both use it.
	/// </summary>
	public static void Parse(Dictionary<string, object> dict, out SIM_ShopInformation data)
	{
		data = new SIM_ShopInformation();
		data.msg1 = Convert.ToString(dict["msg1"]);
		data.msg2 = Convert.ToString(dict["msg2"]);
		data.msg3 = Convert.ToString(dict["msg3"]);
	}
}

public class SimShopPackGachaResponse : CIResponse
{
	public SIM_ShopPackGacha data;
	
	public SimShopPackGachaResponse()
	{
		data = new SIM_ShopPackGacha();
		this.res_code = 0;
		this.error = string.Empty;
	}
	
	/// <summary>
	/// Decodes the reply in a fixed order: resource block, player counters, the optional info list,
	/// the required packs list, then the tutorial values. A missing required key stops parsing
	/// partway and leaves data partly filled.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		Dictionary<string, object> resource = dict["resource"] as Dictionary<string, object>;
		// The resource value must be a dictionary, because the as cast yields null for any other
		// type and that null is passed to the resource parser.
		ServerUtility.Parse_SIM_ResourceData(resource, out data.resource);
		
		data.actplay_level = Convert.ToInt32(dict["actplay_level"]);
		data.monster_now = Convert.ToInt32(dict["monster_now"]);
		data.monster_max = Convert.ToInt32(dict["monster_max"]);
		
		// info is optional; when absent, this method leaves data.info unassigned.
		if (dict.ContainsKey("info")) {
			List<object> packs = dict["info"] as List<object>;
			int num = packs.Count;
			data.info = new SIM_ShopInformation[num];
			for(int i = 0; i < num; i++)
			{
				Dictionary<string, object> info = packs[i] as Dictionary<string, object>;
				SimShopInfomation.Parse(info, out data.info[i]);
			}
		}
		
		// packs must be present and be a list, otherwise Count is read on the null produced by the
		// as cast. An empty list gives a zero-length array.
		List<object> chaptersList = dict["packs"] as List<object>;
		int chaptersNum = chaptersList.Count;
		data.packs = new SIM_ShopPack[chaptersNum];
		for(int i = 0; i < chaptersNum; i++)
		{
			Dictionary<string, object> pack = chaptersList[i] as Dictionary<string, object>;
			SimShopPack.Parse(pack, out data.packs[i]);
		}
		data.tutorial_mode = Convert.ToInt32(dict["tutorial_mode"]);
		data.tutorial_val = Convert.ToInt32(dict["tutorial_val"]);
	}
}
/// <summary>
/// 欠片ガチャ情報取得 レスポンス
/// </summary>
public class SimShopPackGachaBoxList
{
	public SimShopPackGachaBoxList () {}

	// レスポンスコールバック追加.
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int id)
	{
		// Posts the pack id to the box-list endpoint. The response is handled as
		// SimShopPackGachaBoxList, which SimShopPackGachaBoxListResponse decodes.
		string url = ServerComWork.stBaseURL + "GachaBoxList.do";
		WWWForm postParam = new WWWForm();
		// The int overload of AddField is used; the form sends the id as its decimal text.
		postParam.AddField("id", id);
		
		ServerWebRequest req = new ServerWebRequest(url, postParam, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackGachaBoxList, isTerminator);
		return req;
	}
}
/// <summary>
/// 欠片ガチャ情報取得上書き
/// </summary>
public class SIM_ShopPackGachaBoxList
{
	public SIM_ResourceData resource;
	public int actplay_level;
	public int monster_now;
	public int monster_max;
	
	/// <summary>
	/// One entry of the monsters array: the parsed monster plus the is_new, remain and first_num
	/// counters. Those counters come from the same dictionary as the monster fields.
	/// </summary>
	public class SIM_BoxGachaMonster
	{
		public SIM_Monster monster;
		public int is_new;
		public int remain;
		public int first_num;
	}
	
	public SIM_ShopPack[] packs;
	public int all_remain;// 未入手モンスターの残り枚数.
	public int all_first_num;// 未入手含む全てのモンスターの初回獲得最大数.
	public int can_reset;// リセット可能か.
	public SIM_BoxGachaMonster[] monsters;// 残り枚数取得済みモンスター配列.
}
/// <summary>
/// 欠片ガチャ情報上書き
/// </summary>
public class SimShopPackGachaBoxListResponse : CIResponse
{
	public SIM_ShopPackGachaBoxList data;
	
	public SimShopPackGachaBoxListResponse()
	{
		data = new SIM_ShopPackGachaBoxList();
		
		this.res_code = 0;
		this.error = string.Empty;
	}
	
	/// <summary>
	/// Same leading fields as the pack gacha reply, then the three box totals, the packs list and
	/// the monsters list. Both lists are required keys.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		Dictionary<string, object> resource = dict["resource"] as Dictionary<string, object>;
		ServerUtility.Parse_SIM_ResourceData(resource, out data.resource);
		
		data.actplay_level = Convert.ToInt32(dict["actplay_level"]);
		data.monster_now = Convert.ToInt32(dict["monster_now"]);
		data.monster_max = Convert.ToInt32(dict["monster_max"]);
		
		data.all_remain = Convert.ToInt32(dict["all_remain"]);
		data.all_first_num = Convert.ToInt32(dict["all_first_num"]);
		data.can_reset = Convert.ToInt32(dict["can_reset"]);
		
		List<object> packList = dict["packs"] as List<object>;
		int packNum = packList.Count;
		data.packs = new SIM_ShopPack[packNum];
		for(int i = 0; i < packNum; i++)
		{
			Dictionary<string, object> pack = packList[i] as Dictionary<string, object>;
			SimShopPack.Parse(pack, out data.packs[i]);
		}

		List<object> monsterList = dict["monsters"] as List<object>;
		int monsterNum = monsterList.Count;
		data.monsters = new SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster[monsterNum];
		for(int i = 0; i < monsterNum; i++)
		{
			Dictionary<string, object> monsterDict = monsterList[i] as Dictionary<string, object>;
			// The entry object must exist before the out call writes its monster field and before
			// the counters are assigned.
			data.monsters[i] = new SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster();
			ServerUtility.Parse_SIM_Monster(monsterDict, out data.monsters[i].monster);
			
			data.monsters[i].is_new = Convert.ToInt32(monsterDict["is_new"]);
			data.monsters[i].remain = Convert.ToInt32(monsterDict["remain"]);
			data.monsters[i].first_num = Convert.ToInt32(monsterDict["first_num"]);
		}
	}
}
/// <summary>
/// 欠片ガチャ上書き取得リクエスト
/// </summary>
public class SimShopPackGachaBoxUpdateList
{
	public SimShopPackGachaBoxUpdateList () {}

	// レスポンスコールバック追加.
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int id)
	{
		// Same request shape as the box-list request, but it targets the list-update endpoint and
		// is tagged with its own RESPONSE_TYPE.
		string url = ServerComWork.stBaseURL + "GachaBoxListUpdate.do";
		WWWForm postParam = new WWWForm();
		postParam.AddField("id", id);
		
		ServerWebRequest req = new ServerWebRequest(url, postParam, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackGachaBoxUpdateList, isTerminator);
		return req;
	}
}
/// <summary>
/// 欠片ガチャ上書き取得レスポンス.
/// </summary>
public class SimShopPackGachaBoxUpdateListResponse : CIResponse
{
	public SimShopPackGachaBoxUpdateListResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}
	
	public void Parse(Dictionary<string, object> dict)
	{
	}
}
/// <summary>
/// パックガチャ実行
/// </summary>
public class SimShopPackGachaExec
{
	public SimShopPackGachaExec () {}

	// レスポンスコールバック追加.
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int id, int idx)
	{
		// Executes a draw for the pack id at the given slot.
		string url = ServerComWork.stBaseURL + "GachaExec.do";
		WWWForm postParam = new WWWForm();
		postParam.AddField("id", id);
		// The caller passes a zero-based slot that is shifted by one before sending, so idx 0 is
		// posted as 1 and idx 2 as 3.
		postParam.AddField("idx", idx+1);	// インデックスは 1 から始まる

		ServerWebRequest req = new ServerWebRequest(url, postParam, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackGachaExec, isTerminator);
		return req;
	}
}
/// <summary>
/// パックガチャ実行
/// </summary>
public class SimShopPackGachaExecResponse : CIResponse
{
	/// <summary>
	/// Matched against prize_type in ParseElement. Only the monster value (100) makes the element
	/// carry a monster; any other value, including 200, leaves the monster field unset.
	/// </summary>
	public enum PRIZE_TYPE : int
	{
		PRIZE_TYPE_MONSTER = 100,
		PRIZE_TYPE_ITEM    = 200,
	}
	
	public SIM_ShopPackGachaExec data;
			
	public SimShopPackGachaExecResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	/// <summary>
	/// Reads the prize type, prize id and add_u_id from one result dictionary into an existing
	/// element. The element must already be allocated. The monster sub-dictionary is parsed only
	/// for monster prizes, so other prize types need no monster key.
	/// </summary>
	public static void ParseElement(Dictionary<string, object> dict,ref SIM_ShopPackGachaExec.Element element)
	{
		element.prize_type = Convert.ToInt32(dict["prize_type"]);
		element.prize_id = Convert.ToInt32(dict["prize_id"]);
		element.add_u_id = Convert.ToInt32(dict["add_u_id"]);

		if (element.prize_type == (int)PRIZE_TYPE.PRIZE_TYPE_MONSTER) {
			Dictionary<string, object> monster = dict["monster"] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_Monster(monster, out element.monster);
		}
	}
	
	/// <summary>
	/// Builds a new SIM_ShopPackGachaExec on each call. A reply with several results carries them
	/// in array; a single-result reply carries the prize fields directly on the top-level
	/// dictionary.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ShopPackGachaExec ();

		// actplay_level is optional, and -1 marks that the reply did not include it.
		data.actplay_level = dict.ContainsKey("actplay_level") ? Convert.ToInt32(dict["actplay_level"]) : -1;

		data.id = Convert.ToInt32(dict["id"]); 
		data.monster_now = Convert.ToInt32(dict["monster_now"]); 
		data.monster_max = Convert.ToInt32(dict["monster_max"]); 
		data.ticket_num = Convert.ToInt32(dict["ticket_num"]); 

		// Multi-draw case: one element per array entry, in the server's order. An empty array
		// gives zero elements.
		if (dict.ContainsKey ("array")) {
			List<object> list = dict ["array"] as List<object>;
			data.element = new SIM_ShopPackGachaExec.Element[list.Count];
			for (int i = 0; i < list.Count; i ++) {
				Dictionary<string, object> element = list[i] as Dictionary<string, object>;
				data.element[i] = new SIM_ShopPackGachaExec.Element();
				ParseElement(element, ref data.element[i]);
			}
		} else {
			// Single-draw case: the top-level dictionary itself is handed to ParseElement, so
			// prize_type, prize_id and add_u_id must sit next to id and ticket_num.
			data.element = new SIM_ShopPackGachaExec.Element[1];
			data.element[0] = new SIM_ShopPackGachaExec.Element ();
			ParseElement (dict, ref data.element [0]);
		}

		// The resource block is required in both cases and is parsed after the elements.
		Dictionary<string, object> resource = dict["resource"] as Dictionary<string, object>;
		ServerUtility.Parse_SIM_ResourceData(resource, out data.resource);
			
		data.next_multi_num = Convert.ToInt32(dict["next_multi_num"]); 

		// telop is optional; when absent, the telop array is left unset by this method.
		if (dict.ContainsKey ("telop")) {
			List<object> list = dict["telop"] as List<object>;
			data.telop = new string[list.Count];
			for (int i = 0; i < list.Count; i ++) {
				// An entry that is not a string becomes null in the array, because of the as cast.
				string element = list[i] as string;
				data.telop[i] = element;
			}
		}
	}
	
}
/// <summary>
/// 排他リストからガチャモンスター一覧取得 レスポンス
/// </summary>
public class SimShopPackGachaList
{
	public SimShopPackGachaList () {}

	// レスポンスコールバック追加.
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int pack_id)
	{
		// Requests the monster list for one pack.
		string url = ServerComWork.stBaseURL + "GachaList.do";
		WWWForm postParam = new WWWForm();
		// The pack id is sent under the key id, already converted to text.
		postParam.AddField("id", pack_id.ToString());
		
		ServerWebRequest req = new ServerWebRequest(url, postParam, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackGachaList, isTerminator);
		return req;
	}
}
/// <summary>
/// 排他リストのガチャモンスター一覧データ
/// </summary>
public class SIM_ShopPackGachaList
{
	/// <summary>
	/// A monster plus its obtained value, both read from the same entry dictionary.
	/// </summary>
	public class SIM_GachaListMonster
	{
		public SIM_Monster monster;
		public int obtained;
	}
	public SIM_GachaListMonster[] monsters;
}
/// <summary>
/// 排他リストガチャモンスター一覧レスポンス
/// </summary>
public class SimShopPackGachaListResponse : CIResponse
{
	public SIM_ShopPackGachaList data;
	
	public SimShopPackGachaListResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}
	
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ShopPackGachaList();

		// monsters is optional; without it, the monsters array stays null on the freshly created
		// data.
		if (dict.ContainsKey ("monsters")) {
			List<object> packs = dict["monsters"] as List<object>;
			int num = packs.Count;
			data.monsters = new SIM_ShopPackGachaList.SIM_GachaListMonster[num];
			for(int i = 0; i < num; i++)
			{
				data.monsters[i] = new SIM_ShopPackGachaList.SIM_GachaListMonster();
				Dictionary<string, object> monster = packs[i] as Dictionary<string, object>;
				ServerUtility.Parse_SIM_Monster(monster, out data.monsters[i].monster);
				// obtained is read from the same dictionary that was just parsed as the monster,
				// so each entry must carry both.
				data.monsters[i].obtained = Convert.ToInt32(monster["obtained"]);
			}
		}	
	}
}
/// <summary>
/// パック購入履歴取得 レスポンス
/// </summary>
public class SimShopPackHistory
{
	public SimShopPackHistory () {}

	// レスポンスコールバック追加.
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		// History needs no parameters, so an empty form is posted.
		string url = ServerComWork.stBaseURL + "PackHistory.do";
		WWWForm postParam = new WWWForm();    
		
		ServerWebRequest req = new ServerWebRequest(url, postParam, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackHistory, isTerminator);
		return req;
	}
}
/// <summary>
/// パック購入履歴取得
/// </summary>
public class SIM_ShopPackHistory
{
	public class HistoryMonster
	{
		public SIM_Monster monster;
		public int pack_id;
		public long timestamp;
		public string pack_name;
	}
	public HistoryMonster[] monsters;
}
/// <summary>
/// パック購入履歴取得 レスポンス
/// </summary>
public class SimShopPackHistoryResponse : CIResponse
{
	public SIM_ShopPackHistory data;
	
	public SimShopPackHistoryResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}
	
	public void Parse(Dictionary<string, object> dict)
	{
		// Each history entry is a monster dictionary with the extra keys pack_id, timestamp and
		// pack_name. monsters is required here, unlike in the gacha list reply.
		data = new SIM_ShopPackHistory();

		List<object> packs = dict["monsters"] as List<object>;
		int num = packs.Count;
		data.monsters = new SIM_ShopPackHistory.HistoryMonster[num];
		for(int i = 0; i < num; i++)
		{
			data.monsters[i] = new SIM_ShopPackHistory.HistoryMonster();
			Dictionary<string, object> monster = packs[i] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_Monster(monster, out data.monsters[i].monster);
			data.monsters[i].pack_id = Convert.ToInt32(monster["pack_id"]);
			// Read as a 64-bit value to match the long field; the conversion throws
			// OverflowException only if the value exceeds the Int64 range.
			data.monsters[i].timestamp = Convert.ToInt64(monster["timestamp"]);
			data.monsters[i].pack_name = Convert.ToString(monster["pack_name"]);
		}
	}
}
/// <summary>
/// ショップ スペシャルパーチェス 実行.
/// </summary>
public class SimShopSpecialPurchase
{
	public SimShopSpecialPurchase () {}

	// レスポンスコールバック追加.
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int id)
	{
		// Buys the special shop item whose id is sent as text.
		string url = ServerComWork.stBaseURL + "ShopPurchase.do";
		WWWForm postParam = new WWWForm();
		postParam.AddField("id", id.ToString());
		
		ServerWebRequest req = new ServerWebRequest(url, postParam, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopSpecialPurchase, isTerminator);
		return req;
	}	
}
/// <summary>
/// ショップ スペシャルパーチェス 実行.
/// </summary>
public class SIM_ShopSpecialPurchase
{
	public int shopitem_id;
	public int cp_use;
	public int cp_remain;
};
/// <summary>
/// ショップ スペシャルパーチェス 実行. レスポンス
/// </summary>
public class SimShopSpecialPurchaseResponse : CIResponse
{
	public SIM_ShopSpecialPurchase data;

	public SimShopSpecialPurchaseResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

    public void Parse(Dictionary<string, object> dict)
    {
		// All three values are required keys; the parsed result replaces any earlier data.
		data = new SIM_ShopSpecialPurchase ();
		data.shopitem_id = Convert.ToInt32 (dict ["shopitem_id"]);
		data.cp_use = Convert.ToInt32 (dict ["cp_use"]);
		data.cp_remain = Convert.ToInt32 (dict ["cp_remain"]);
    }
}
/// <summary>
/// ショップ スペシャル一覧取得 リクエスト
/// </summary>
public class SimShopSpecialSelect
{
	public SimShopSpecialSelect () {}

	// レスポンスコールバック追加.
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		// Fetches the special shop catalog list with an empty form.
		string url = ServerComWork.stBaseURL + "ShopSelect.do";
		WWWForm postParam = new WWWForm();
		
		ServerWebRequest req = new ServerWebRequest(url, postParam, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopSpecialSelect, isTerminator);
		return req;
	}
}
/// <summary>
/// ショップ スペシャル一覧
/// </summary>
public class SIM_ShopSpecialSelect
{
	public class SIM_Catalog
	{
		public class SIM_Item
		{
			public string	str_name;
			public string	str_term;
			public int		id;
			public int		price;
			public int		price_base;
			public int		effect_tm;
		};

		public int catalog_id;
		public string name;
		public int is_sale;
		public int is_favorite;
		public string msg;
		public int is_remain_disp;
		public long tm;
		public int is_tm_warn;
		public int num;
		public string remain_msg;
		public SIM_Item[] items;
		public string discount_message;
	};

	public SIM_ResourceData resource;
	public int cost_up;
	public SIM_ShopInformation[] info;
	public SIM_Catalog[] catalogs;
}
/// <summary>
/// ショップ スペシャル一覧レスポンス
/// </summary>
public class SimShopSpecialSelectResponse : CIResponse
{
	public SIM_ShopSpecialSelect data;
	
	public SimShopSpecialSelectResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	/// <summary>
	/// Three Parse overloads are chosen by the out type: the top-level overload calls the catalog
	/// overload for each entry, and that overload calls this one for each item.
	/// </summary>
	public void Parse(Dictionary<string, object> dict, out SIM_ShopSpecialSelect.SIM_Catalog.SIM_Item data)
	{
		data = new SIM_ShopSpecialSelect.SIM_Catalog.SIM_Item();
		data.str_name = Convert.ToString(dict["str_name"]);
		data.str_term = Convert.ToString(dict["str_term"]);
		data.id = Convert.ToInt32(dict["id"]);
		data.price = Convert.ToInt32(dict["price"]);
		data.price_base = Convert.ToInt32(dict["price_base"]);
		data.effect_tm = Convert.ToInt32(dict["effect_tm"]);
	}

	public void Parse(Dictionary<string, object> dict, out SIM_ShopSpecialSelect.SIM_Catalog data)
	{
		data = new SIM_ShopSpecialSelect.SIM_Catalog();
		data.catalog_id = Convert.ToInt32(dict["catalog_id"]);
		data.name = Convert.ToString(dict["name"]);
		data.is_sale = Convert.ToInt32(dict["is_sale"]);
		data.is_favorite = Convert.ToInt32(dict["is_favorite"]);
		data.msg = Convert.ToString(dict["msg"]);
		data.is_remain_disp = Convert.ToInt32(dict["is_remain_disp"]);
		// tm is converted through Int32 before it is stored in the long field, so a value outside
		// the Int32 range throws OverflowException. Missing optional fields fall back to 0 or an
		// empty string.
		data.tm = dict.ContainsKey("tm") ? Convert.ToInt32(dict["tm"]): 0;	// 必須ではない
		data.is_tm_warn = dict.ContainsKey("is_tm_warn") ? Convert.ToInt32(dict["is_tm_warn"]): 0;	// 必須ではない
		data.num = dict.ContainsKey("num") ? Convert.ToInt32(dict["num"]): 0;	// 必須ではない
		data.remain_msg = dict.ContainsKey("remain_msg") ? Convert.ToString(dict["remain_msg"]):String.Empty;	// 必須ではない

		// items is required for every catalog; an empty list gives an item array of length zero.
		List<object> items = dict["items"] as List<object>;
		int num = items.Count;
		data.items = new SIM_ShopSpecialSelect.SIM_Catalog.SIM_Item[num];
		for(int i = 0; i < num; i++)
		{
			Dictionary<string, object> item = items[i] as Dictionary<string, object>;
			// this.Parse resolves to the item overload because of the out parameter type.
			this.Parse(item, out data.items[i]);
		}
		data.discount_message = dict.ContainsKey("discount_message") ? Convert.ToString(dict["discount_message"]):String.Empty;	// 必須ではない
	}

	/// <summary>
	/// Decodes the reply in this order: resource, the optional cost_up (default 0), the optional
	/// info list, then the catalogs.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ShopSpecialSelect();

		Dictionary<string, object> resource = dict["resource"] as Dictionary<string, object>;
		ServerUtility.Parse_SIM_ResourceData(resource, out data.resource);
		data.cost_up = dict.ContainsKey("cost_up") ? Convert.ToInt32(dict["cost_up"]) : 0;	// 必須ではない

		if (dict.ContainsKey("info")) {
			List<object> packs = dict["info"] as List<object>;
			int num = packs.Count;
			data.info = new SIM_ShopInformation[num];
			for(int i = 0; i < num; i++)
			{
				Dictionary<string, object> info = packs[i] as Dictionary<string, object>;
				SimShopInfomation.Parse(info, out data.info[i]);
			}
		}	

		/* 通販から投げられるレスポンスはカタログ数が 0 なのでケアする */
		List<object> catalogs = dict["catalogs"] as List<object>;
		// catalogs must be present, but a zero count is valid and yields an empty array, so
		// callers should check Length rather than null.
		int catalogNum = catalogs.Count;
		data.catalogs = new SIM_ShopSpecialSelect.SIM_Catalog[catalogNum];
		for(int i = 0; i < catalogNum; i++)
		{
			Dictionary<string, object> catalog = catalogs[i] as Dictionary<string, object>;
			// Resolves to the catalog overload, which in turn fills that catalog's items.
			this.Parse(catalog, out data.catalogs[i]);
		}
	}
}
/// <summary>
/// シミュレーションゲーム用 スキット初期加速バナー情報取得クラス
///   Town.do を利用
/// </summary>
public class SimSkitStarter : MonoBehaviour {
    public SimSkitStarter() {}
    /// <summary>
    /// レスポンスデリゲートを設定したリクエストクラスを作成する。
    /// </summary>
    /// <returns>The delegate.</returns>
    /// <param name="isTerminator">If set to <c>true</c> is terminator.</param>
    /// <param name="dlgt">Dlgt.</param>
    public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
    { 
        // Posts an empty form to the town endpoint; the reply is tagged SimSkitStarter, so a
        // separate handler decodes it.
        string url = ServerComWork.stBaseURL + "Town.do";
        WWWForm postParam = new WWWForm();
        
		return new ServerWebRequest(url, postParam, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimSkitStarter, isTerminator);
    }
}
/*
 *
 * サポートリクエスト確認用クラス.
 *
 */
public class SimSupportRank
{
	public SimSupportRank () {}

	// レスポンスコールバック追加.
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		// Requests support rank data; the reply is decoded by the nested Response class.
		string url = ServerComWork.stBaseURL + "SupportRank.do";
		WWWForm postParam = new WWWForm();
		ServerWebRequest req = new ServerWebRequest(url, postParam, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimSupportRank, isTerminator);
		return req;
	}

	// レスポンスクラス.
	public class Response : CIResponse
	{
		public SIM_SupportRank m_Data;

		public Response()
		{
			res_code = 0;
			error = string.Empty;
			m_Data = new SIM_SupportRank();
		}
		
		/// <summary>
		/// Unlike the other response classes, this one takes the raw JSON text and parses it
		/// itself. It checks res_code first and reads user_id and the three rank blocks only on
		/// success. On a server error, m_Data keeps its constructor defaults. Any exception, such
		/// as a missing key, is caught, and its message is stored in error while res_code is left
		/// unchanged.
		/// </summary>
		public void Parse(string jstr)
		{
			try
			{
                var cParser = new ServerSimpleJSON(jstr, true);
                Dictionary<string, object> dict = cParser.parse();
                // This local shadows the inherited field, which is why this.res_code is written
                // explicitly below.
                int res_code = System.Convert.ToInt32(dict["res_code"]);
                if (res_code != 0) {
			        this.res_code = res_code;
			        // The server's error_msg is passed through ServerUtility.PrepareErrorMessage
			        // before it is stored, and parsing stops there.
			        this.error = ServerUtility.PrepareErrorMessage ( System.Convert.ToString(dict["error_msg"]) );
			        return;
                }

				m_Data.user_id = Convert.ToInt32(dict["user_id"]);

				// The fixed order decides the indexes: production goes to param[0], military to
				// param[1] and build to param[2]. The loop below depends on exactly these three
				// entries.
				Dictionary<string, object>[] dics =
				{
					(dict["production"] as Dictionary<string, object>), 
					(dict["military"] as Dictionary<string, object>), 
					(dict["build"] as Dictionary<string, object>)
				};

				m_Data.param = new SIM_SupportRank.Param[3];
				for(int i = 0;i < 3;i++){
					Dictionary<string, object> data_1 = dics[i];
					m_Data.param[i].rank = Convert.ToInt32(data_1["rank"]);
					// rate is the only value read as a float; the other four are integers.
					m_Data.param[i].rate = Convert.ToSingle(data_1["rate"]);
					m_Data.param[i].user_point = Convert.ToInt32(data_1["user_point"]);
					m_Data.param[i].rank_start_point = Convert.ToInt32(data_1["rank_start_point"]);
					m_Data.param[i].rank_end_point = Convert.ToInt32(data_1["rank_end_point"]);
				}
			} catch (Exception e) {
				// Only the message is kept, so the caller sees a non-empty error together with
				// res_code 0.
				this.error = e.Message;
			}
		}
	}
}
/*
 *
 * サポートリクエスト確認用クラス.
 *
 */
public class SimSupportStarter {
	public SimSupportStarter() {}
	public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		// Fetches the support list with an empty form.
		string url = ServerComWork.stBaseURL + "SupportList.do";
		WWWForm postParam = new WWWForm();
		return new ServerWebRequest(url, postParam, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimSupportStarter, isTerminator);
	}
}
/*
 *
 * サポーターリクエスト確認用クラス.
 *
 */
public class SimSupportUpdater {
	public SimSupportUpdater() {}
	public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int user_uniq_id)
	{
		string url = ServerComWork.stBaseURL + "Support.do";
		WWWForm postParam = new WWWForm();
		// Sends the target user's unique id as the only form field.
		postParam.AddField("user_uniq_id", user_uniq_id);
		return new ServerWebRequest(url, postParam, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimSupportUpdater, isTerminator);
	}
}
