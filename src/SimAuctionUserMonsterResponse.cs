/// <summary>
/// Converts the user-monster auction reply into a SIM_AuctionUserMonster stored in data. The
/// one-argument Parse reads server_tm, the paging values and the monsters list. It then builds one
/// Monster per list entry through the overload, which uses ServerUtility.Parse_SIM_Monster for the
/// nested monster.
/// </summary>
public class SimAuctionUserMonsterResponse : CIResponse
{
	public SIM_AuctionUserMonster data;

	public SimAuctionUserMonsterResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	public void	Parse(System.Collections.Generic.Dictionary<string, object> dict,
		out SIM_AuctionUserMonster.Monster monster)
	{
		monster = new SIM_AuctionUserMonster.Monster();

		if (dict.ContainsKey("monster") == true)
		{
			var dst_dict= dict["monster"] as System.Collections.Generic.Dictionary<string, object>;
			ServerUtility.Parse_SIM_Monster(dst_dict, out monster.monster);
		}

		monster.auction_id		= System.Convert.ToInt32(dict["auction_id"]);
		monster.start_price		= System.Convert.ToInt32(dict["start_price"]);
		monster.highest_price	= System.Convert.ToInt32(dict["highest_price"]);
		monster.bid_num			= System.Convert.ToInt32(dict["bid_num"]);
		monster.deadline_tm		= System.Convert.ToInt64(dict["deadline_tm"]);
	}

	public void	Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		data = new SIM_AuctionUserMonster();

		data.server_tm = dict.ContainsKey("server_tm") ? System.Convert.ToInt64(dict["server_tm"]) : 0;

		// page_current and page_max are held in locals and stored only after the monsters list is
		// fetched, so a missing monsters key throws after total_num is set but before either page
		// value reaches data.
		int page_current	= System.Convert.ToInt32(dict["page_current"]);
		int page_max		= System.Convert.ToInt32(dict["page_max"]);
		data.total_num		= System.Convert.ToInt32(dict["total_num"]);

		// monsters must be a List<object>; an empty list gives a zero-length array.
		var list = dict["monsters"] as System.Collections.Generic.List<object>;
		int num = list.Count;

		data.page_current = page_current;
		data.page_max = page_max;

		data.monsters = new SIM_AuctionUserMonster.Monster[num];
		for (int i = 0; i < num; ++i)
		{
			var dict_sub = list[i] as System.Collections.Generic.Dictionary<string, object>;
			Parse(dict_sub, out data.monsters[i]);
		}
	}
}
