/*
 * Requests counts of unread items and parses them into four optional Info blocks: duel, raid, exam
 * and debris raid. Each present block goes through the same two-key Info parser.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimArenaNoReadNum{

	/// <summary>
	/// No fields are posted; the request carries only the shared header.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt){
		string url = ServerComWork.stBaseURL + "ArenaNoReadNum.do";
		WWWForm headerParams = new WWWForm ();
		
		ServerWebRequest webRequest = new ServerWebRequest(url,headerParams,ServerComWork.hsHeader,dlgt,ServerConst.RESPONSE_TYPE.SimArenaNoReadNum,isTerminator);
		return webRequest;
	}
}

public class SIM_ArenaNoReadNum{

	/// <summary>
	/// Each Info stays null when its key is missing from the reply.
	/// </summary>
	public Info duel_info;
	public Info raid_info;
	public Info exam_info;
	public Info debris_raid_info;
	
	public class Info{
		public int no_read_num_all;
		public int no_read_num_atk;
	}
}


public class SimArenaNoReadNumResponse : CIResponse
{
	public SIM_ArenaNoReadNum data;

	public SimArenaNoReadNumResponse(){
		res_code = 0;
		error = string.Empty;
	}

	/// <summary>
	/// Both count keys are required in every block that is present.
	/// </summary>
	public void Parse(Dictionary<string,System.Object> dict, out SIM_ArenaNoReadNum.Info info)
	{
		info = new SIM_ArenaNoReadNum.Info();
		info.no_read_num_all = System.Convert.ToInt32(dict["no_read_num_all"]);
		info.no_read_num_atk = System.Convert.ToInt32(dict["no_read_num_atk"]);

	}

	public void Parse(Dictionary<string,System.Object> dict)
	{
		data = new SIM_ArenaNoReadNum ();

		if (dict.ContainsKey ("duel_info")) {Dictionary<string,System.Object> res_info = dict["duel_info"] as Dictionary<string,System.Object>;
			Parse(res_info,out data.duel_info);}

		if (dict.ContainsKey ("raid_info")) {Dictionary<string,System.Object> res_info = dict["raid_info"] as Dictionary<string,System.Object>;
			Parse(res_info,out data.raid_info);}
		
		if (dict.ContainsKey ("exam_info")) {Dictionary<string,System.Object> res_info = dict["exam_info"] as Dictionary<string,System.Object>;
			Parse(res_info,out data.exam_info);}
		
		// debris_raid_info is filled from the key spelled debrs_info, so it stays null unless the
		// reply carries that exact key.
		if (dict.ContainsKey ("debrs_info")) {Dictionary<string,System.Object> res_info = dict["debrs_info"] as Dictionary<string,System.Object>;
			Parse(res_info,out data.debris_raid_info);}
	}
}
