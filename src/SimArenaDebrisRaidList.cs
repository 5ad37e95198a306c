/*
 * Builds the request for one page of the debris arena list and turns the server's reply into plain
 * data objects. callDelegate posts to DebrisArenaDuelList.do and returns a ServerWebRequest that
 * carries the shared header, the caller's callback and the SimArenaDebrisRaidList response type.
 * On the reply side, Parse(dict) fills the top-level list and calls the monster overload for each
 * debris_monsters entry. That overload in turn calls the contributor overload for each
 * contributions entry. Scalar keys are read with the dictionary indexer, so a missing key throws
 * KeyNotFoundException; only the two nested arrays are optional.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimArenaDebrisRaidList{

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int page){
		string url = ServerComWork.stBaseURL + "DebrisArenaDuelList.do";
		WWWForm headerParams = new WWWForm ();
		
		// The page field is posted only for positive pages: page 3 posts page=3, while page 0 or a
		// negative value sends an empty form.
		if (page>0) {
			headerParams.AddField("page",page);
		}
		
		// The request is only built and handed back here; isTerminator and dlgt pass through
		// unchanged to ServerWebRequest.
		ServerWebRequest webRequest = new ServerWebRequest(url,headerParams,ServerComWork.hsHeader,dlgt,ServerConst.RESPONSE_TYPE.SimArenaDebrisRaidList,isTerminator);
		return webRequest;
	}
}



/// <summary>
/// Field bag filled by SimArenaDebrisRaidListResponse.Parse. reload_tm and server_tm are read as
/// 64-bit numbers, recover_tm is kept as a string, and the other scalars are 32-bit.
/// </summary>
public class SIM_ArenaDebrisRaidList{

	public int is_regist;
	public long reload_tm;
	public int page;
	public int page_max;
	public int remain;
	public int cp;
	public int cp_cost;
	public int cp_remain;
	public int debris_point;
	public int debris_on;
	public string recover_tm;
	public long server_tm;
	/// <summary>
	/// Stays null when the reply has no debris_monsters key; an empty list yields a zero-length
	/// array.
	/// </summary>
	public SIM_DebrisRaidMonster[] debris_monsters;
	
	/// <summary>
	/// Unlike SIM_ArenaRaidList.SIM_RaidMonster, this type also carries next_cp and cp_atk_num.
	/// </summary>
	public class SIM_DebrisRaidMonster{
		public long uniq_id;
		public int boss_id;
		public string boss_name;
		public int level;
		public int type;
		public int is_debris;
		public int atk_num;
		public int atk_num_all;
		public int monster_num;
		public int monster_total;
		public int next_cp;
		public int cp_atk_num;
		public string discovery_user;
		public string feature;
		public long time_limit;
		public string contribute_title;
		/// <summary>
		/// Stays null when the monster entry has no contributions key.
		/// </summary>
		public SIM_Contributer[] contributions;
		
		public class SIM_Contributer{
			public int rank;
			public string user;
			public long num;
		}
	}
}

public class SimArenaDebrisRaidListResponse : CIResponse
{
	public SIM_ArenaDebrisRaidList data;
	
	/// <summary>
	/// Starts the inherited res_code and error at 0 and an empty string before any parsing.
	/// </summary>
	public SimArenaDebrisRaidListResponse(){
		res_code = 0;
		error = string.Empty;
	}
	
	/// <summary>
	/// All three keys are required. rank goes through Convert.ToInt32, which throws
	/// OverflowException for a value outside the Int32 range, while num is read as Int64.
	/// </summary>
	public void Parse(Dictionary<string,System.Object> dict, out SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster.SIM_Contributer contributer)
	{
		contributer = new SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster.SIM_Contributer();
		contributer.rank   = System.Convert.ToInt32(dict["rank"]);
		contributer.user   = System.Convert.ToString(dict["user"]);
		contributer.num    = System.Convert.ToInt64(dict["num"]);

	}

	/// <summary>
	/// Builds a fresh monster from one element of debris_monsters. Each listed key must be present,
	/// and the values are converted rather than cast, so numeric strings such as "5" are accepted.
	/// </summary>
	public void Parse(Dictionary<string,System.Object> dict, out SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster monster)
	{
		monster = new SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster();
		monster.uniq_id    = System.Convert.ToInt64(dict["uniq_id"]);
		monster.boss_id    = System.Convert.ToInt32(dict["boss_id"]);
		monster.boss_name  = System.Convert.ToString(dict["boss_name"]);
		monster.level      = System.Convert.ToInt32(dict["level"]);
		monster.type       = System.Convert.ToInt32(dict["type"]);
		monster.is_debris  = System.Convert.ToInt32(dict["is_debris"]);
		monster.atk_num    = System.Convert.ToInt32(dict["atk_num"]);
		monster.atk_num_all= System.Convert.ToInt32(dict["atk_num_all"]);
		monster.monster_num= System.Convert.ToInt32(dict["monster_num"]);
		monster.monster_total  = System.Convert.ToInt32(dict["monster_total"]);
		monster.discovery_user = System.Convert.ToString(dict["discovery_user"]);
		monster.feature        = System.Convert.ToString(dict["feature"]);
		monster.contribute_title   = System.Convert.ToString(dict["contribute_title"]);
		monster.time_limit     = System.Convert.ToInt64(dict["time_limit"]);
		monster.next_cp        = System.Convert.ToInt32(dict["next_cp"]);
		monster.cp_atk_num     = System.Convert.ToInt32(dict["cp_atk_num"]);

		// The value under contributions is expected to be a List<object> whose elements are
		// dictionaries. The array is sized to the list, so contributions[i] corresponds to the
		// i-th element.
		if (dict.ContainsKey ("contributions")) {List<System.Object> contNode = dict["contributions"] as List<System.Object>;
			monster.contributions = new SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster.SIM_Contributer[contNode.Count];
			for (int i = 0; i < contNode.Count; ++i){Dictionary<string,System.Object> res = contNode[i] as Dictionary<string,System.Object>;
				// Passing the array slot as the out argument stores the new contributor directly
				// into contributions[i].
				Parse(res,out monster.contributions[i]);
			}
		}
	}

	/// <summary>
	/// Each call replaces data with a new object instead of merging into the previous page.
	/// </summary>
	public void Parse(Dictionary<string,System.Object> dict)
	{
		data = new SIM_ArenaDebrisRaidList ();
		data.is_regist       = System.Convert.ToInt32(dict["is_regist"]);
		data.reload_tm       = System.Convert.ToInt64(dict["reload_tm"]);
		data.page            = System.Convert.ToInt32(dict["page"]);
		data.page_max        = System.Convert.ToInt32(dict["page_max"]);
		data.remain          = System.Convert.ToInt32(dict["remain"]);
		data.cp              = System.Convert.ToInt32(dict["cp"]);
		data.cp_cost         = System.Convert.ToInt32(dict["cp_cost"]);
		data.cp_remain       = System.Convert.ToInt32(dict["cp_remain"]);
		data.debris_point    = System.Convert.ToInt32(dict["debris_point"]);
		data.debris_on       = System.Convert.ToInt32(dict["debris_on"]);
		data.recover_tm      = System.Convert.ToString(dict["recover_tm"]);
		data.server_tm       = System.Convert.ToInt64(dict["server_tm"]);
		
		// Same shape as the contributions loop: the array length equals the list count, and each
		// element is parsed in order into its own slot.
		if (dict.ContainsKey ("debris_monsters")) {List<System.Object> monstersNode = dict["debris_monsters"] as List<System.Object>;
			data.debris_monsters = new SIM_ArenaDebrisRaidList.SIM_DebrisRaidMonster[monstersNode.Count];
			for (int i = 0; i < monstersNode.Count; ++i){Dictionary<string,System.Object> res = monstersNode[i] as Dictionary<string,System.Object>;
				Parse(res,out data.debris_monsters[i]);}
		}
	}


}
