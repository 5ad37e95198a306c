/// <summary>
/// Builds the AuctionImediateKnockDown request with the same auction id and bid price fields as a
/// normal bid, and a response whose Parse always returns true.
/// </summary>
public class SimAuctionImediateKnockDown
{
	public SimAuctionImediateKnockDown() {}

	static public ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int auction_id, int bid_price)
	{
		string URL = ServerComWork.stBaseURL + "AuctionImediateKnockDown.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		form.AddField("auction_id",	auction_id);
		form.AddField("bid_price",	bid_price);

		var wr = new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAuctionImediateKnockDown, isTerminator);
		return wr;
	}
}

public class SimAuctionImediateKnockDownResponse : CIResponse
{
	public SimAuctionImediateKnockDownResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	/// <summary>
	/// Nothing in dict is read, so the true result carries no information about the knock-down.
	/// </summary>
	public bool Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		return true;
	}
}
