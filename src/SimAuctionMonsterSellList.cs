/// <summary>
/// Builds the paged, sorted and filtered AuctionMonsterSellList request. It also declares
/// SIM_AuctionMonsterSellList, which SimAuctionMonsterSellListResponse fills with paging counts,
/// the user's DP and monster capacity, and one SellMonster per listed auction.
/// </summary>
public class SimAuctionMonsterSellList
{
	public SimAuctionMonsterSellList() {}

	static public ServerWebRequest callDelegate(bool			isTerminator,
												ServerWebRequest.ResponseDelegate dlgt,
												int				sort_key1,
												int				sort_type1,
												int				filter_race,
												int				filter_rarity,
												int				page,
												int				search_type,
												string			keyword)
	{
		string URL = ServerComWork.stBaseURL + "AuctionMonsterSellList.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		// Each argument becomes a form field of the same name; the ints go through the int
		// overload of AddField and keyword goes through the string overload.
		form.AddField ("sort_key1",		sort_key1) ;
		form.AddField ("sort_type1",	sort_type1) ;
		form.AddField ("filter_race",	filter_race) ;
		form.AddField ("filter_rarity",	filter_rarity) ;
		form.AddField ("page",			page) ;
		form.AddField ("search_type",	search_type) ;
		form.AddField ("keyword",		keyword) ;

		var wr =  new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAuctionMonsterSellList, isTerminator);
		return wr;
	}
}

public class SIM_AuctionMonsterSellList
{
	/// <summary>
	/// Zero when the reply omits server_tm.
	/// </summary>
	public long					server_tm;
	public int					page_current;		// 現在のページ数
	public int					page_max;			// 全ページ数
	public int					total_num;			// 一致するレコード総数
	public int					user_bid_num;		// 現在入札中の数
	public int 					dp;					// 所持DP
	public int					user_monster_num;	// サーバーが把握しているユーザーの所持モンスター
	public int					user_monster_max;	// ユーザーの所持可能モンスター数(コレがフルになると入札できない！）
	/// <summary>
	/// Holds one entry per element of the reply's sell_monsters list, in the same order.
	/// </summary>
	public SellMonster[]		sell_monsters;

	public SIM_AuctionMonsterSellList() {}

	public class SellMonster
	{
		/// <summary>
		/// Left at its default value when the entry has no monster key.
		/// </summary>
		public SIM_Monster		monster;
		public int				auction_id;
		public int				start_price;
		public int				bid_num;
		public long				deadline_tm;
		public int				bid_state;		// ユーザーがこのオークションに入札しているなら1
	
		public	SellMonster() {}
	}
}
