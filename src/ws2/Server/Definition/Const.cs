namespace ws2.Server.Definition
{
	/// <summary>
	/// サーバー定義値
	/// </summary>
	public class Const
	{
		/// <summary>
		/// オークション入札状態. 1 is the value the sell list sends when the user has bid on the
		/// auction; 0 (no bid from this user) is none of these.
		/// </summary>
		public enum BID_STATE
		{
			NUM_SELLER_ENT = 1,		// 入札中
			NUM_BUYER_WIN,			// 落札
			NUM_BUYER_LOSE,			// 落札失敗
			NUM_NOBID,				// 入札なしで終了
			NUM_IDD_CANCEL,			// 即決
		}
	}
}
