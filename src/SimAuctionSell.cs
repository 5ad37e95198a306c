/// <summary>
/// Builds the AuctionSell request for one monster and an asking price, and a response whose Parse
/// returns true without reading the reply.
/// </summary>
public class SimAuctionSell
{
	public SimAuctionSell() {}

	static public ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int monster_unique_id, int price)
	{
		string URL = ServerComWork.stBaseURL + "AuctionSell.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		// The unique id is posted under the key uniq_id, and both values are converted to strings
		// before they are added.
		form.AddField ("uniq_id",		monster_unique_id.ToString()) ;
		form.AddField ("price",			price.ToString()) ;

		var wr =  new ServerWebRequest(URL, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAuctionSell, isTerminator);
		return wr;
	}
}

public class SimAuctionSellResponse : CIResponse
{
	public SimAuctionSellResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	public bool	Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		return true;
	}
}
