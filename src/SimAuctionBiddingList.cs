/// <summary>
/// Builds the AuctionBiddingList request with an empty form and the shared header table; the reply
/// is parsed by SimAuctionBiddingListResponse.
/// </summary>
public class SimAuctionBiddingList
{
	public SimAuctionBiddingList() {}

	static public ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string URL = ServerComWork.stBaseURL + "AuctionBiddingList.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();

		var wr = new ServerWebRequest(URL, form, ServerComWork.hsHeader,
			dlgt, ServerConst.RESPONSE_TYPE.SimAuctionBiddingList, isTerminator);
		return wr;
	}
}
