/*
 * Turns a present list reply into SIM_PresentList. The dictionary Parse reads page and page_max
 * and sizes the presents array to the reply's list. It then feeds each entry to the per-present
 * overload, which writes straight into that array slot through its out parameter.
 */
using System;
using System.Collections.Generic;

public class SIM_PresentList
{
	public class Present
	{
		public int  id;
		public string title;
		public string desc;
		public int type;
		public SIM_Monster monster;
	}
	
	public int page;
	public int page_max;
	public Present[] presents;
	
}


public class SimPresentListResponse : CIResponse
{
	public SIM_PresentList data;
	
	public SimPresentListResponse() : base()
	{
		res_code = 0;
		error = string.Empty;
	}
	
	public void Parse (Dictionary<string, object> dict, out SIM_PresentList.Present present ) {
		present = new SIM_PresentList.Present();
		present.id = Convert.ToInt32(dict["id"]);
		present.title = Convert.ToString(dict["title"]);
		present.desc = Convert.ToString(dict["desc"]);
		present.type = Convert.ToInt32(dict["type"]);
		// monster is filled only when the key exists; otherwise it stays null on the new Present.
		if(dict.ContainsKey("monster")){
			Dictionary<string, object> monsterDict = dict["monster"] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_Monster(monsterDict, out present.monster);
		}
	}


	public void Parse (Dictionary<string, object> dict ) {
	
		data = new SIM_PresentList();
		
		data.page = Convert.ToInt32(dict["page"]);
		data.page_max = Convert.ToInt32(dict["page_max"]);
		// A missing presents key throws, and an entry that is not a dictionary arrives as null, so
		// the id read in the inner Parse throws.
		List<object> presentList = dict["presents"] as List<object>;
		int num = presentList.Count;
		data.presents = new SIM_PresentList.Present[num];
		for(int i=0;i<num;i++){
			Dictionary<string, object> presentDict = presentList[i] as Dictionary<string, object>;
			Parse(presentDict, out data.presents[i]);
		}
	}
}
