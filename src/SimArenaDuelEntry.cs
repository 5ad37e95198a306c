/*
 * Requests an arena duel entry for a regulation id and parses the reply into field, regulation and
 * three optional arrays of monsters, commanders and units. Each element is handed to a
 * ServerUtility parser.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimArenaDuelEntry{

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int regulation_id){
		string url = ServerComWork.stBaseURL + "ArenaDuelEntry.do";
		WWWForm headerParams = new WWWForm ();

		// regulation_id is always posted, including 0 or negative values.
		headerParams.AddField("regulation_id",regulation_id);

		ServerWebRequest webRequest = new ServerWebRequest(url,headerParams,ServerComWork.hsHeader,dlgt,ServerConst.RESPONSE_TYPE.SimArenaDuelEntry,isTerminator);
		return webRequest;
	}
}


public class SIM_ArenaDuelEntry{

	public int win_max;
	public int field_id;
	public string regulation;
	public SIM_Monster[] monsters;
	public SIM_Commander[] commanders;
	public SIM_MonsterUnit[] units;
}

public class SimArenaDuelEntryResponse : CIResponse
{
	public SIM_ArenaDuelEntry data;

	public SimArenaDuelEntryResponse(){
		res_code = 0;
		error = string.Empty;
	}

	public void Parse(Dictionary<string,System.Object> dict)
	{
		data = new SIM_ArenaDuelEntry ();
		data.win_max  = System.Convert.ToInt32(dict["win_max"]);
		data.field_id = System.Convert.ToInt32(dict["field_id"]);
		data.regulation= System.Convert.ToString(dict["regulation"]);

		// The indexer throws if the monsters key is missing, but a value that is null or not a
		// list leaves data.monsters null.
		List<System.Object> monstersNode = dict["monsters"] as List<System.Object>;
		// An empty list also leaves the array null rather than zero-length, so callers must check
		// for null before reading Length.
		if (monstersNode != null && monstersNode.Count > 0) {
			data.monsters = new SIM_Monster[monstersNode.Count];
			for(int i=0; i<monstersNode.Count; ++i){Dictionary<string,System.Object> res = monstersNode[i] as Dictionary<string,System.Object>;
				// A non-dictionary element is skipped, which leaves its slot null inside an
				// otherwise filled array.
				if (res != null){
					ServerUtility.Parse_SIM_Monster(res, out data.monsters[i]);
				}
			}
		}
		
		List<System.Object> commandersNode = dict["commanders"] as List<System.Object>;
		if (commandersNode != null && commandersNode.Count > 0) {
			data.commanders = new SIM_Commander[commandersNode.Count];
			for(int i=0; i<commandersNode.Count; ++i){Dictionary<string,System.Object> res = commandersNode[i] as Dictionary<string,System.Object>;
				if (res != null){
					ServerUtility.Parse_SIM_Commander(res, out data.commanders[i]);
				}
			}
		}
		
		// Units follow the same rules as monsters and commanders: the key is required, while an
		// empty or null list leaves data.units null.
		List<System.Object> unitsNode = dict["units"] as List<System.Object>;
		if (unitsNode != null && unitsNode.Count > 0) {
			data.units = new SIM_MonsterUnit[unitsNode.Count];
			for(int i=0; i<unitsNode.Count; ++i){Dictionary<string,System.Object> res = unitsNode[i] as Dictionary<string,System.Object>;
				if (res != null){
					ServerUtility.Parse_SIM_MonsterUnit(res, out data.units[i]);
				}
			}
		}
	}
}
