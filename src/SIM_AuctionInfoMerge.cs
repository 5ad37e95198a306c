/// <summary>
/// Carries one auction entry as seven public fields, which the default constructor zeroes or the
/// copy constructor copies one by one, plus a static lookup that turns a rarity index into a
/// localized string.
/// </summary>
public class SIM_AuctionInfoMerge
{
	// merged data
	public int auction_id;
	public int start_price;
	public int bid_num;
	public long deadline_tm;

	// non-merged data
	public int bid_state;
	public int highest_price;
	public int bid_price;

	// Default constructor
	public SIM_AuctionInfoMerge()
	{
		this.auction_id = 0;
		this.start_price = 0;
		this.bid_num = 0;
		this.deadline_tm = 0;
		this.bid_state = 0;
		this.highest_price = 0;
		this.bid_price = 0;
	}

	// Copy constructor
	public SIM_AuctionInfoMerge(SIM_AuctionInfoMerge args)
	{
		this.auction_id = args.auction_id;
		this.start_price = args.start_price;
		this.bid_num = args.bid_num;
		this.deadline_tm = args.deadline_tm;
		this.bid_state = args.bid_state;
		this.highest_price = args.highest_price;
		this.bid_price = args.bid_price;
	}
	
	public static string GetRarity(int rarity)
	{
		ushort[] rarityMessageIDs = new ushort[]
		{
			1241,
			1242,
			1243,
			1244,
		};
		
		// Valid indices are 0 to 3; any other value yields an empty string rather than indexing
		// past the array.
		if (rarity < 0 || rarityMessageIDs.Length <= rarity)
		{
			return string.Empty;
		}
		
		return MLTable.GetString(rarityMessageIDs[rarity]);
	}
};
