/*
 * Cancels an auction listing by id through the shared network-request contract. Init stores the
 * id, CreateRequest passes it to the server call, and Parse fills the one response object that
 * ResponseData and GetCIResponse both return.
 */
using Auction;
using System.Collections.Generic;
using UnityEngine;

namespace AuctionNS
{
	public class CNetAuctionSellCancelRequest : INetAccessRequest
	{
		// パラメータ.
		protected int m_auction_id;

		// レスポンス受け取り変数.
		protected SimAuctionSellCancelResponse m_Response = new SimAuctionSellCancelResponse();

		// コンストラクタ.
		public CNetAuctionSellCancelRequest()
		{
		}

		public SimAuctionSellCancelResponse ResponseData
        {
			get
            {
				return this.m_Response;
            }
        }

		// 初期化.
		public void Init(int auction_id)
		{
			this.m_auction_id = auction_id;
		}

		public override CIResponse GetCIResponse()
		{
			return this.m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAuctionSellCancel.callDelegate(true, dlgt, this.m_auction_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			this.m_Response.Parse(dict);
		}

		public override string LoadResponseFile() {
			// Copies the loaded asset, reads its text, then drops the reference before
			// UnloadUnusedAssets runs; the returned string does not depend on the asset
			// afterwards.
			TextAsset textAsset = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AuctionSellCancel", typeof(TextAsset)));
			string result = textAsset.text;
			textAsset = null;
			Resources.UnloadUnusedAssets();
			return result;
		}
	}
}
