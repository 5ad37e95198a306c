/// <summary>
/// Builds the AuctionBid request carrying an auction id and a bid price, and a response type whose
/// Parse always returns true without reading the dictionary.
/// </summary>
public class SimAuctionBid
{
	public SimAuctionBid() {}

	static public ServerWebRequest callDelegate(
		bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,
		int auction_id, int bid_price)
	{
		string URL = ServerComWork.stBaseURL + "AuctionBid.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		form.AddField("auction_id", auction_id);
		form.AddField("bid_price",	bid_price);

		var wr =  new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAuctionBid, isTerminator);
		return wr;
	}
}

public class SimAuctionBidResponse : CIResponse
{
	public SimAuctionBidResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	/// <summary>
	/// The result does not depend on dict, so callers learn nothing about the bid from it.
	/// </summary>
	public bool	Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		return true;
	}
}
