/*
 * Builds the request for one page of the raid arena list and declares the data shape for that
 * list, where each raid monster carries its contributor ranking.
 */
using UnityEngine;


public class SimArenaRaidList{

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int page){
		string url = ServerComWork.stBaseURL + "RaidArenaDuelList.do";
		WWWForm headerParams = new WWWForm ();
		
		// The page field is added only for a positive page number.
		if (page>0) {
			headerParams.AddField("page",page);
		}
		
		ServerWebRequest webRequest = new ServerWebRequest(url,headerParams,ServerComWork.hsHeader,dlgt,ServerConst.RESPONSE_TYPE.SimArenaRaidList,isTerminator);
		return webRequest;
	}
}


/// <summary>
/// Field bag for one raid list page. reload_tm and server_tm are 64-bit, and recover_tm is a
/// string.
/// </summary>
public class SIM_ArenaRaidList{

	public int is_regist;
	public long reload_tm;
	public int page;
	public int page_max;
	public int remain;
	public int cp;
	public int cp_cost;
	public int cp_remain;
	public int raid_point;
	public int raid_point_total;
	public string recover_tm;
	public long server_tm;
	public SIM_RaidMonster[] raid_monsters;
	
	/// <summary>
	/// Carries the same fields as the debris list monster except next_cp and cp_atk_num.
	/// </summary>
	public class SIM_RaidMonster{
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
		public string discovery_user;
		public string feature;
		public long time_limit;
		public string contribute_title;
		public SIM_Contributer[] contributions;
		
		public class SIM_Contributer{
			public int rank;
			public string user;
			public long num;
		}
	}
}
