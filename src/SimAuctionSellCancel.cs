/// <summary>
/// Builds the AuctionSellCancel request carrying a single auction id, and a response whose Parse
/// returns true whatever the reply holds.
/// </summary>
public class SimAuctionSellCancel
{
	public SimAuctionSellCancel() {}

	static public ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int auction_id )
	{
		string URL = ServerComWork.stBaseURL + "AuctionSellCancel.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		// The id is posted as its decimal string, so 42 becomes "42".
		form.AddField ("auction_id",	auction_id.ToString()) ;

		var wr =  new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAuctionSellCancel, isTerminator);
		return wr;
	}
}

public class SimAuctionSellCancelResponse : CIResponse
{
	public SimAuctionSellCancelResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	public bool	Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		return true;
	}
}
