/// <summary>
/// オークション画面共通
/// </summary>
public class AuctionUICommon
{
	/// <summary>
	/// テキストID
	/// </summary>
	public enum CIND
	{
		BID_ITEMINFO_EXPIRED = 1809,	// 期限切れ
	}
}
