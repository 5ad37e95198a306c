/// <summary>
/// Parses the sell-list reply into data. The one-argument Parse reads server_tm, the seven counters
/// and the sell_monsters list, and passes each list entry to the overload that builds one
/// SellMonster. The nested monster dictionary goes to ServerUtility.Parse_SIM_Monster; every other
/// field is converted in place.
/// </summary>
public class SimAuctionMonsterSellListResponse : CIResponse
{
	public SIM_AuctionMonsterSellList data;

	public SimAuctionMonsterSellListResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	public void	Parse(System.Collections.Generic.Dictionary<string, object> dict,
		out SIM_AuctionMonsterSellList.SellMonster sell_monster)
	{
		sell_monster = new SIM_AuctionMonsterSellList.SellMonster();
		// The monster key is optional; without it sell_monster.monster is left unset, while the
		// auction fields below are still required.
		if (dict.ContainsKey("monster") == true)
		{
			var dst_dict= dict["monster"] as System.Collections.Generic.Dictionary<string, object>;
			ServerUtility.Parse_SIM_Monster(dst_dict, out sell_monster.monster);
		}
		
		sell_monster.auction_id		= System.Convert.ToInt32(dict["auction_id"]);
		sell_monster.start_price	= System.Convert.ToInt32(dict["start_price"]);
		sell_monster.bid_num		= System.Convert.ToInt32(dict["bid_num"]);
		sell_monster.deadline_tm	= System.Convert.ToInt64(dict["deadline_tm"]);
		sell_monster.bid_state		= System.Convert.ToInt32(dict["bid_state"]);
	}

	public void	Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		data = new SIM_AuctionMonsterSellList();

		// server_tm is the only optional top-level key; a missing counter below, or a missing
		// sell_monsters, throws KeyNotFoundException.
		data.server_tm = dict.ContainsKey("server_tm") ? System.Convert.ToInt64(dict["server_tm"]) : 0;

		data.page_current		= System.Convert.ToInt32(dict["page_current"]);
		data.page_max			= System.Convert.ToInt32(dict["page_max"]);
		data.total_num			= System.Convert.ToInt32(dict["total_num"]);
		data.user_bid_num		= System.Convert.ToInt32(dict["user_bid_num"]);
		data.dp					= System.Convert.ToInt32(dict["dp"]);
		data.user_monster_num	= System.Convert.ToInt32(dict["user_monster_num"]);
		data.user_monster_max	= System.Convert.ToInt32(dict["user_monster_max"]);

		// sell_monsters must be a List<object> of dictionaries; an empty list yields a zero-length
		// sell_monsters array.
		var list = dict["sell_monsters"] as System.Collections.Generic.List<object>;
		int num = list.Count;
		data.sell_monsters = new SIM_AuctionMonsterSellList.SellMonster[num];
		for (int i = 0; i < num; ++i)
		{
			System.Collections.Generic.Dictionary<string, object> dict_sub
				= list[i] as System.Collections.Generic.Dictionary<string, object>;
			Parse(dict_sub, out data.sell_monsters[i]);
		}
	}
}
