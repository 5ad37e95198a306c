/// <summary>
/// Holds the server time and the array of auctions the user is bidding on, both filled by
/// SimAuctionBiddingListResponse.Parse.
/// </summary>
public class SIM_AuctionBiddingList
{
	public long					server_tm;
	public BidMonster[]			bid_monsters;

	public SIM_AuctionBiddingList() {}

	public class BidMonster
	{
		public SIM_Monster		monster;
		public int				auction_id;
		public int				start_price;
		public int				bid_price;
		public int				bid_num;
		public long				deadline_tm;

		public	BidMonster() {}
	}
}
