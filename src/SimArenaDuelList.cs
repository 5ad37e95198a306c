/*
 * Requests one page of the arena duel list and parses the reply into a SIM_ArenaDuelList.
 * Parse(dict) reads the top-level scalars and then calls the per-entry overload for each element
 * of duel_monsters, writing every result into its slot of the array. Every scalar key must exist,
 * or the dictionary indexer throws KeyNotFoundException. Only duel_monsters may be absent, in
 * which case the array stays null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimArenaDuelList{

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int page){
		string url = ServerComWork.stBaseURL + "ArenaDuelList.do";
		WWWForm headerParams = new WWWForm ();
		
		// Only a positive page adds the page field; page 0 sends an empty form.
		if (page>0) {
			headerParams.AddField("page",page);
		}
		
		ServerWebRequest webRequest = new ServerWebRequest(url,headerParams,ServerComWork.hsHeader,dlgt,ServerConst.RESPONSE_TYPE.SimArenaDuelList,isTerminator);
		return webRequest;
	}
}



/// <summary>
/// Field bag for one list page. reload_tm and server_tm are 64-bit numbers, while timestamp_create,
/// recover_tm and the two titles are kept as strings.
/// </summary>
public class SIM_ArenaDuelList{

	public int is_custom;
	public int is_regist;
	public int win_max; 
	public long reload_tm; 
	public int page;
	public int page_max;
	public int remain;
	public int cp;
	public int cp_cost;
	public int cp_remain;
	public int rank;
	public string timestamp_create;
	public string recover_tm;
	public string title1;
	public string title2;
	public long server_tm;
	/// <summary>
	/// Null when the reply lacks duel_monsters; the array length otherwise equals the list length.
	/// </summary>
	public SIM_DuelMonster[] duel_monsters;
	
	/// <summary>
	/// One list row. user_id, alliance_id and commander_id are 32-bit here, and custom1 and custom2
	/// are copied as strings.
	/// </summary>
	public class SIM_DuelMonster{
		public int rank_num;
		public int commander_id;
		public int user_id;
		public string user_name;
		public int alliance_id;
		public string alliance_name;
		public int user_public;
		public int rank;
		public int result;
		public string custom1;
		public string custom2;
	}
}

public class SimArenaDuelListResponse : CIResponse
{
	public SIM_ArenaDuelList data;

	public SimArenaDuelListResponse(){
		res_code = 0;
		error = string.Empty;
	}

	/// <summary>
	/// All eleven keys are required. Convert.ToInt32 accepts numeric strings and boxed numbers
	/// alike, but throws OverflowException when a value exceeds the Int32 range.
	/// </summary>
	public void Parse(Dictionary<string,System.Object> dict, out SIM_ArenaDuelList.SIM_DuelMonster duel_monster)
	{
		duel_monster = new SIM_ArenaDuelList.SIM_DuelMonster();
		duel_monster.rank_num     = System.Convert.ToInt32(dict["rank_num"]);
		duel_monster.commander_id = System.Convert.ToInt32(dict["commander_id"]);
		duel_monster.user_id      = System.Convert.ToInt32(dict["user_id"]);
		duel_monster.user_name    = System.Convert.ToString(dict["user_name"]);
		duel_monster.alliance_id  = System.Convert.ToInt32(dict["alliance_id"]);
		duel_monster.alliance_name= System.Convert.ToString(dict["alliance_name"]);
		duel_monster.user_public  = System.Convert.ToInt32(dict["user_public"]);
		duel_monster.rank         = System.Convert.ToInt32(dict["rank"]);
		duel_monster.result       = System.Convert.ToInt32(dict["result"]);
		duel_monster.custom1      = System.Convert.ToString(dict["custom1"]);
		duel_monster.custom2      = System.Convert.ToString(dict["custom2"]);

	}

	/// <summary>
	/// Builds a new SIM_ArenaDuelList on each call, so references held to an earlier page are left
	/// untouched.
	/// </summary>
	public void Parse(Dictionary<string,System.Object> dict)
	{
		data = new SIM_ArenaDuelList ();
		data.is_custom     = System.Convert.ToInt32(dict["is_custom"]);
		data.is_regist     = System.Convert.ToInt32(dict["is_regist"]);
		data.win_max       = System.Convert.ToInt32(dict["win_max"]);
		data.reload_tm     = System.Convert.ToInt64(dict["reload_tm"]);
		data.page          = System.Convert.ToInt32(dict["page"]);
		data.page_max      = System.Convert.ToInt32(dict["page_max"]);
		data.remain        = System.Convert.ToInt32(dict["remain"]);
		data.cp            = System.Convert.ToInt32(dict["cp"]);
		data.cp_cost       = System.Convert.ToInt32(dict["cp_cost"]);
		data.cp_remain     = System.Convert.ToInt32(dict["cp_remain"]);
		data.rank          = System.Convert.ToInt32(dict["rank"]);
		data.timestamp_create = System.Convert.ToString(dict["timestamp_create"]);
		data.recover_tm    = System.Convert.ToString(dict["recover_tm"]);
		data.title1        = System.Convert.ToString(dict["title1"]);
		data.title2        = System.Convert.ToString(dict["title2"]);
		data.server_tm     = System.Convert.ToInt64(dict["server_tm"]);

		// Expects a List<object> of dictionaries; element i is parsed into duel_monsters[i].
		if (dict.ContainsKey ("duel_monsters")) {List<System.Object> duelMonstersNode = dict["duel_monsters"] as List<System.Object>;
			data.duel_monsters = new SIM_ArenaDuelList.SIM_DuelMonster[duelMonstersNode.Count];
			for (int i = 0; i < duelMonstersNode.Count; ++i){Dictionary<string,System.Object> res = duelMonstersNode[i] as Dictionary<string,System.Object>;
				Parse(res,out data.duel_monsters[i]);}
		}
	}
}
