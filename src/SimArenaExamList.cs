/*
 * Requests one page of the exam arena list and parses the reply; it also turns a numeric level
 * into localized rank text. IsStage splits levels at 10, LevelNum maps a level to the number
 * shown, and Rank and RankWithHeader pick an MLTable string id from those two and substitute the
 * number. Parse(dict) fills the list, and each exam_monsters element goes through the per-entry
 * overload.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimArenaExamList{

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int page){
		string url = ServerComWork.stBaseURL + "ExamDuelList.do";
		WWWForm headerParams = new WWWForm ();
		
		// Only a positive page is posted; 0 or less sends an empty form.
		if (page>0) {
			headerParams.AddField("page",page);
		}
		
		ServerWebRequest webRequest = new ServerWebRequest(url,headerParams,ServerComWork.hsHeader,dlgt,ServerConst.RESPONSE_TYPE.SimArenaExamList,isTerminator);
		return webRequest;
	}
}

public class SIM_ArenaExamList{

	public int is_regist;
	public long reload_tm;
	public int page;
	public int page_max;
	public int remain;
	public int cp;
	public int cp_cost;
	public int cp_remain;
	public int rank;
	public string recover_tm;
	public long server_tm;
	public SIM_ExamMonster[] exam_monsters;
	
	public class SIM_ExamMonster{
		public long uniq_id;
		public int commander_id;
		public string commander_name;
		public int level;
		public int type;
		public int result;
		/// <summary>
		/// Filled from the required prize list, with each element converted to a string.
		/// </summary>
		public string[] prize;
		public string exam_name;
		public string text;
		public string advice;
	}

	/// <summary>
	/// Levels 10 and above fall on one side of the split and everything below on the other, for
	/// example 9 gives false and 10 gives true.
	/// </summary>
	public static bool IsStage(int level)
	{
		return (level >= 10);
	}

	/// <summary>
	/// From 10 up the number counts upward from 1, and below 10 it counts upward from 10 downward.
	/// For example, 10 gives 1, 12 gives 3, 9 gives 1, 7 gives 3 and 0 gives 10.
	/// </summary>
	public static int LevelNum(int level)
	{
		if (IsStage(level)) {
			return (level - 10 + 1);
		}else{
			return (10 - level);
		}
	}

	/// <summary>
	/// When IsStage is true and the number is 1, string 2123 is returned as is, with no
	/// substitution. Otherwise table id 2111 (when IsStage is true) or 2110 is looked up and
	/// [VALUE_01] is replaced. For example, Rank(12) gives string 2111 with "3", and Rank(7) gives
	/// string 2110 with "3".
	/// </summary>
	public static string Rank(int rank)
	{
		ushort ml_rank;
		int rank_num = LevelNum (rank);
		
		if (IsStage (rank)) {
			if (rank_num == 1)
				return (MLTable.GetString ((ushort)2123));
			ml_rank = 2111;
		}else
			ml_rank = 2110;
		
		string rank_text = MLTable.GetString (ml_rank);
		return rank_text.Replace ("[VALUE_01]", rank_num.ToString ());
	}
	
	/// <summary>
	/// Follows the same flow as Rank but uses ids 2125, 2106 and 2105. For example,
	/// RankWithHeader(10) returns string 2125 unchanged.
	/// </summary>
	public static string RankWithHeader(int rank)
	{
		ushort ushortRank;
		int rank_num = LevelNum (rank);
		
		if (IsStage (rank)) {
			if (rank_num==1)
				return (MLTable.GetString((ushort)2125));
			ushortRank = 2106;
		} else
			ushortRank = 2105;
		
		string rank_text = MLTable.GetString (ushortRank);
		return rank_text.Replace ("[VALUE_01]", rank_num.ToString ());
	}
}



public class SimArenaExamListResponse : CIResponse
{
	public SIM_ArenaExamList data;

	public SimArenaExamListResponse(){
		res_code = 0;
		error = string.Empty;
	}

	public void Parse(Dictionary<string,System.Object> dict, out SIM_ArenaExamList.SIM_ExamMonster monster)
	{
		monster = new SIM_ArenaExamList.SIM_ExamMonster();
		monster.uniq_id       = System.Convert.ToInt64(dict["uniq_id"]);
		monster.commander_id  = System.Convert.ToInt32(dict["commander_id"]);
		monster.commander_name= System.Convert.ToString(dict["commander_name"]);
		monster.level         = System.Convert.ToInt32(dict["level"]);
		monster.type          = System.Convert.ToInt32(dict["type"]);
		monster.result        = System.Convert.ToInt32(dict["result"]);

		// The prize key is required and its value must be a list; the array is sized to it, so an
		// empty list gives a zero-length prize array.
		List<System.Object> prizeNode = dict["prize"] as List<System.Object>;
		monster.prize = new string[prizeNode.Count];
		for (int i = 0; i < prizeNode.Count; ++i) {
			monster.prize[i] = (System.Convert.ToString(prizeNode[i]));
		}

		monster.exam_name     = System.Convert.ToString(dict["exam_name"]);
		monster.text          = System.Convert.ToString(dict["text"]);
		monster.advice        = System.Convert.ToString(dict["advice"]);

	}

	public void Parse(Dictionary<string,System.Object> dict)
	{
		data = new SIM_ArenaExamList ();
		data.is_regist    = System.Convert.ToInt32(dict["is_regist"]);
		data.reload_tm    = System.Convert.ToInt64(dict["reload_tm"]);
		data.page         = System.Convert.ToInt32(dict["page"]);
		data.page_max     = System.Convert.ToInt32(dict["page_max"]);
		data.remain       = System.Convert.ToInt32(dict["remain"]);
		data.cp           = System.Convert.ToInt32(dict["cp"]);
		data.cp_cost      = System.Convert.ToInt32(dict["cp_cost"]);
		data.cp_remain    = System.Convert.ToInt32(dict["cp_remain"]);
		data.rank         = System.Convert.ToInt32(dict["rank"]);
		data.recover_tm   = System.Convert.ToString(dict["recover_tm"]);
		data.server_tm    = System.Convert.ToInt64(dict["server_tm"]);
		
		// The array stays null when exam_monsters is absent, and each element is parsed into its
		// matching slot.
		if (dict.ContainsKey ("exam_monsters")) {List<System.Object> examMonstersNode = dict["exam_monsters"] as List<System.Object>;
			data.exam_monsters = new SIM_ArenaExamList.SIM_ExamMonster[examMonstersNode.Count];
			for (int i = 0; i < examMonstersNode.Count; ++i){Dictionary<string,System.Object> res = examMonstersNode[i] as Dictionary<string,System.Object>;
				Parse(res,out data.exam_monsters[i]);}
		}
	}
}
