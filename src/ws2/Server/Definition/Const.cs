namespace ws2.Server.Definition
{
	/// <summary>
	/// サーバ定義の定数
	/// </summary>
	public class Const
	{
		/// <summary>
		/// オークションの入札状態 (bid_state). 入札画面を開くとクライアントは 1 を入れる
		/// </summary>
		public enum BID_STATE
		{
			NUM_SELLER_ENT	= 1,	// 出品中 (入札できる)
			NUM_BUYER_WIN	= 2,	// 落札
			NUM_BUYER_LOSE	= 3,	// 落札できず
			NUM_NOBID		= 4,	// 入札なしで終了
			NUM_IDD_CANCEL	= 5,	// 即決
		}
	}
}
