/// <summary>
/// Turns the bidding-list reply dictionary into a SIM_AuctionBiddingList held in data. The
/// one-argument Parse reads server_tm and the bid_monsters list, then hands each entry to the
/// per-entry overload. That overload delegates the nested monster to
/// ServerUtility.Parse_SIM_Monster and converts the auction numbers itself.
/// </summary>
public class SimAuctionBiddingListResponse : CIResponse
{
	public SIM_AuctionBiddingList data;

	public SimAuctionBiddingListResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	public void	Parse(System.Collections.Generic.Dictionary<string, object> dict,
		out SIM_AuctionBiddingList.BidMonster bid_monster)
	{
		bid_monster = new SIM_AuctionBiddingList.BidMonster();
		// Without a monster key, bid_monster.monster keeps its default value, since the BidMonster
		// constructor sets nothing.
		if (dict.ContainsKey("monster") == true)
		{
			var dst_dict= dict["monster"] as System.Collections.Generic.Dictionary<string, object>;
			ServerUtility.Parse_SIM_Monster(dst_dict, out bid_monster.monster);
		}
		
		bid_monster.auction_id		= System.Convert.ToInt32(dict["auction_id"]);
		bid_monster.start_price		= System.Convert.ToInt32(dict["start_price"]);
		bid_monster.bid_price		= System.Convert.ToInt32(dict["bid_price"]);
		bid_monster.bid_num			= System.Convert.ToInt32(dict["bid_num"]);
		bid_monster.deadline_tm		= System.Convert.ToInt64(dict["deadline_tm"]);
	}

	public void	Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		data = new SIM_AuctionBiddingList();

		// A missing server_tm falls back to 0 instead of throwing, unlike bid_monsters, which is
		// required and must be a List<object>.
		data.server_tm = dict.ContainsKey("server_tm") ? System.Convert.ToInt64(dict["server_tm"]) : 0;

		var list = dict["bid_monsters"] as System.Collections.Generic.List<object>;
		int num = list.Count;
		data.bid_monsters = new SIM_AuctionBiddingList.BidMonster[num];
		for (int i = 0; i < num; ++i)
		{
			var dict_sub = list[i] as System.Collections.Generic.Dictionary<string, object>;
			Parse(dict_sub, out data.bid_monsters[i]);
		}
	}
}
