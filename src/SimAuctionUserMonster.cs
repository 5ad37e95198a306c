/// <summary>
/// Builds the AuctionUserMonster request with the same sort, filter, page and keyword arguments as
/// the sell-list request. It also declares SIM_AuctionUserMonster, which
/// SimAuctionUserMonsterResponse fills with paging counts and one Monster per auction entry.
/// </summary>
public class SimAuctionUserMonster
{
	public SimAuctionUserMonster() {}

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
		string URL = ServerComWork.stBaseURL + "AuctionUserMonster.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		// These fields are added in a different order than in the sell-list request, with page
		// last, but each one is still sent under its own name.
		form.AddField ("sort_key1",		sort_key1) ;
		form.AddField ("sort_type1",	sort_type1) ;
		form.AddField ("filter_race",	filter_race) ;
		form.AddField ("filter_rarity",	filter_rarity) ;
		form.AddField ("search_type",	search_type) ;
		form.AddField ("keyword",		keyword) ;
		form.AddField ("page",			page) ;

		var wr =  new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAuctionUserMonster, isTerminator);
		return wr;
	}
}

public class SIM_AuctionUserMonster
{
	/// <summary>
	/// Zero when the reply has no server_tm key.
	/// </summary>
	public long					server_tm;
	public int					page_current;			// 現在のページ数
	public int					page_max;				// 全ページ数
	public int					total_num;				// 一致するレコード総数
	public Monster[]			monsters;

	public SIM_AuctionUserMonster() {}

	public class Monster
	{
		/// <summary>
		/// Remains unset for an entry that has no monster key.
		/// </summary>
		public SIM_Monster		monster;
		public int				auction_id;
		public int				start_price;
		public int				highest_price;			// : 入札が無い場合は、 0
		public int				bid_num;				// :入札件数
		public long				deadline_tm;			// :出品終了日時

		public	Monster() {}
	}
}
