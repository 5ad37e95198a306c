/// <summary>
/// Builds the AuctionCommissionFee request for a given price and parses the fee value from the
/// reply into a SIM_AuctionCommissionFee held by the response.
/// </summary>
public class SimAuctionCommissionFee
{
	public SimAuctionCommissionFee() {}

	static public ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int price)
	{
		string URL = ServerComWork.stBaseURL + "AuctionCommissionFee.do";

		UnityEngine.WWWForm form =  new UnityEngine.WWWForm();
		// price is the only form field; the fee is taken from the reply and is not computed in
		// this code.
		form.AddField("price", price);

		var wr =  new ServerWebRequest(URL, form, ServerComWork.hsHeader,
			dlgt, ServerConst.RESPONSE_TYPE.SimAuctionCommissionFee, isTerminator);
		return wr;
	}
}

public class SIM_AuctionCommissionFee
{
	public int fee;

	public SIM_AuctionCommissionFee() {}
}

public class SimAuctionCommissionFeeResponse : CIResponse
{
	public SIM_AuctionCommissionFee data;

	public SimAuctionCommissionFeeResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	public void Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		data = new SIM_AuctionCommissionFee();
		// fee is required: a missing key throws KeyNotFoundException, and a null value converts to
		// 0.
		data.fee = System.Convert.ToInt32(dict["fee"]);
	}
}
