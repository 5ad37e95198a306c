/*
 * Turns the reply to a single-present confirmation into a SIM_PresentGetConfirm holding two
 * description strings and five integers, each read by exact key.
 */
using System.Collections.Generic;

public class SIM_PresentGetConfirm
{
	public string prize_desc;
	public int is_monster_full;
	public int is_monster_capacity_max;
	public int is_item_full;
	public int is_item_capacity_max;
	public int is_world_common;
	public string world_common_str;
}


public class SimPresentGetConfirmResponse : CIResponse
{
	public SIM_PresentGetConfirm data;
	
	public SimPresentGetConfirmResponse() : base()
	{
		res_code = 0;
		error = string.Empty;
	}
	

	public void Parse (Dictionary<string, object> dict ) {
        
		// Every read uses the dictionary indexer, so a missing key throws and leaves data partly
		// filled; a null value becomes an empty string or 0 through System.Convert.
		data = new SIM_PresentGetConfirm();
		data.prize_desc = System.Convert.ToString(dict["prize_desc"]);
		// Convert.ToInt32 takes numbers or numeric strings alike, so a reply holding 1 or "1" both
		// give 1.
		data.is_monster_full = System.Convert.ToInt32(dict["is_monster_full"]);
		data.is_monster_capacity_max = System.Convert.ToInt32(dict["is_monster_capacity_max"]);
		data.is_item_full = System.Convert.ToInt32(dict["is_item_full"]);
		data.is_item_capacity_max = System.Convert.ToInt32(dict["is_item_capacity_max"]);
		data.is_world_common = System.Convert.ToInt32(dict["is_world_common"]);
		data.world_common_str = System.Convert.ToString(dict["world_common_str"]);
	}
}
