/*
 * Wraps each auction server call in a request object that AuctionNetAccessScript.Access is given.
 * Init stores the call's parameters, and CreateRequest passes them to the matching Sim*
 * callDelegate together with the response delegate. Parse fills the object's own response, which
 * GetCIResponse and ResponseData both expose. Init must come before the request is created, since
 * CreateRequest reads only the stored fields. Each response object is made once per instance, so a
 * caller that keeps one instance reads the same ResponseData object every time.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AuctionNS
{
    // 落札予約中リスト
    public class CNetAuctionBiddingListRequest : Auction.INetAccessRequest
    {
        /// <summary>
        /// Created with the instance and never replaced; Parse writes into it.
        /// </summary>
        protected SimAuctionBiddingListResponse m_Response = new SimAuctionBiddingListResponse();
        public SimAuctionBiddingListResponse ResponseData {
            get { return m_Response; }
        }
        
        /// <summary>
        /// The bidding list call takes no parameters, so there is nothing to store, yet callers
        /// still call it before Access.
        /// </summary>
        public void Init() {
        }
        
        public override CIResponse GetCIResponse() {
            return m_Response;
        }
        
        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) {
            return SimAuctionBiddingList.callDelegate(true, dlgt);
        }
        
        public override void Parse(Dictionary<string, object> dict) {
            m_Response.Parse(dict);
        }
        
        public override string LoadResponseFile() {
            // Instantiates a copy of the TextAsset, keeps its text, drops the reference and asks
            // Unity to unload unused assets, so only the string outlives the call.
            TextAsset txt = UnityEngine.Object.Instantiate(ResourceManager.Load("AuctionBiddingList", typeof(TextAsset))) as TextAsset;
            string ret = txt.text;
            txt = null;
            Resources.UnloadUnusedAssets();		
	        return ret;
        }
    }

    // 出品物一覧
    public class CNetAuctionMonsterSellListRequest : Auction.INetAccessRequest
    {
        /// <summary>
        /// Filled only by Init; until then they hold 0 and a null keyword.
        /// </summary>
        protected int m_sort_key1;
        protected int m_sort_type1;
        protected int m_filter_race;
        protected int m_filter_rarity;
        protected int m_page;
        protected int m_search_type;
        protected string m_keyword;

        public CNetAuctionMonsterSellListRequest()
        {
        }

        protected SimAuctionMonsterSellListResponse m_Response = new SimAuctionMonsterSellListResponse();
        public SimAuctionMonsterSellListResponse ResponseData {
            get { return m_Response; }
        }

        /// <summary>
        /// Stored in order and sent in the same order by CreateRequest. AuctionApplicationScript
        /// passes its sort key, sort type, race, rarity, page, search type and keyword.
        /// </summary>
        public void Init(int sort_key1, int sort_type1, int filter_race, int filter_rarity, int page, int search_type, string keyword) {
            m_sort_key1 = sort_key1;
            m_sort_type1 = sort_type1;
            m_filter_race = filter_race;
            m_filter_rarity = filter_rarity;
            m_page = page;
            m_search_type = search_type;
            m_keyword = keyword;
        }
        
        public override CIResponse GetCIResponse() {
            return m_Response;
        }
        
        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) {
            return SimAuctionMonsterSellList.callDelegate(true, dlgt, m_sort_key1, m_sort_type1, m_filter_race, m_filter_rarity, m_page, m_search_type, m_keyword);
        }
        
        public override void Parse(Dictionary<string, object> dict) {
            m_Response.Parse(dict);
        }
        
        public override string LoadResponseFile() {
            // Same loading steps as the bidding list request, reading the AuctionMonsterSellList
            // asset.
            TextAsset txt = UnityEngine.Object.Instantiate(ResourceManager.Load("AuctionMonsterSellList", typeof(TextAsset))) as TextAsset;
            string ret = txt.text;
            txt = null;
            Resources.UnloadUnusedAssets();		
	        return ret;
        }
    }
	
	// 出品
	public class CNetAuctionSellRequest : Auction.INetAccessRequest
    {
        /// <summary>
        /// Set by Init; a fresh instance sends 0 for both until then.
        /// </summary>
        protected int m_monster_unique_id;
		protected int m_sell_price;
		
        protected SimAuctionSellResponse     m_Response = new SimAuctionSellResponse();       
        public SimAuctionSellResponse ResponseData {
            get { return m_Response; }
        }
        
        public void Init(int monster_unique_id, int sell_price) {
            m_monster_unique_id = monster_unique_id;
			m_sell_price = sell_price;
        }

        public override CIResponse GetCIResponse() {
            return m_Response;
        }
        
        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) {
            return SimAuctionSell.callDelegate(true, dlgt, m_monster_unique_id, m_sell_price);
        }
        
        public override void Parse(Dictionary<string, object> dict) {
            m_Response.Parse(dict);
        }
        
        public override string LoadResponseFile() {
			// Same loading steps, reading the AuctionSell asset.
			TextAsset txt = UnityEngine.Object.Instantiate(ResourceManager.Load("AuctionSell", typeof(TextAsset))) as TextAsset;
			string ret = txt.text;
			txt = null;
			Resources.UnloadUnusedAssets();
			return ret;
        }
    }
	
	// 手数料確認
	public class AuctionNetAuctionCommissionFee : Auction.INetAccessRequest
    {
        protected int m_sell_price;
		
        protected SimAuctionCommissionFeeResponse     m_Response = new SimAuctionCommissionFeeResponse();       
        public SimAuctionCommissionFeeResponse ResponseData {
            get { return m_Response; }
        }
        
        /// <summary>
        /// Only the sell price is sent; the result is read from ResponseData afterwards.
        /// </summary>
        public void Init(int sell_price) {
			m_sell_price = sell_price;
        }

        public override CIResponse GetCIResponse() {
            return m_Response;
        }
        
        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) {
            return SimAuctionCommissionFee.callDelegate(true, dlgt, m_sell_price);
        }
        
        public override void Parse(Dictionary<string, object> dict) {
            m_Response.Parse(dict);
        }
        
        public override string LoadResponseFile() {
			// The asset name here carries the Sim prefix, unlike the other requests.
			TextAsset txt = UnityEngine.Object.Instantiate(ResourceManager.Load("SimAuctionCommissionFee", typeof(TextAsset))) as TextAsset;
			string ret = txt.text;
			txt = null;
			Resources.UnloadUnusedAssets();
			return ret;
        }
    }
	
	// 入札
	public class CNetAuctionBidRequest : Auction.INetAccessRequest
    {
        protected int m_auction_id;
		protected int m_bid_price;
		
        protected SimAuctionBidResponse     m_Response = new SimAuctionBidResponse();       
        public SimAuctionBidResponse ResponseData {
            get { return m_Response; }
        }
        
        /// <summary>
        /// Stores the auction and price for the next CreateRequest; an instance can be given new
        /// values and sent again.
        /// </summary>
        public void Init(int auction_id, int bid_price) {
			m_auction_id = auction_id;
			m_bid_price = bid_price;
        }

        public override CIResponse GetCIResponse() {
            return m_Response;
        }
        
        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) {
            return SimAuctionBid.callDelegate(true, dlgt, m_auction_id, m_bid_price);
        }
        
        public override void Parse(Dictionary<string, object> dict) {
            m_Response.Parse(dict);
        }
        
        public override string LoadResponseFile() {
			TextAsset txt = UnityEngine.Object.Instantiate(ResourceManager.Load("AuctionBid", typeof(TextAsset))) as TextAsset;
			string ret = txt.text;
			txt = null;
			Resources.UnloadUnusedAssets();
			return ret;
        }
    }
	
	// 即決入札
	public class CNetAuctionImediateKnockDownRequest : Auction.INetAccessRequest
    {
        protected int m_auction_id;
		protected int m_bid_price;
		
        protected SimAuctionImediateKnockDownResponse     m_Response = new SimAuctionImediateKnockDownResponse();       
        public SimAuctionImediateKnockDownResponse ResponseData {
            get { return m_Response; }
        }
        
        /// <summary>
        /// Same parameters as CNetAuctionBidRequest, but CreateRequest routes them to
        /// SimAuctionImediateKnockDown.
        /// </summary>
        public void Init(int auction_id, int bid_price) {
			m_auction_id = auction_id;
			m_bid_price = bid_price;
        }

        public override CIResponse GetCIResponse() {
            return m_Response;
        }
        
        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt) {
            return SimAuctionImediateKnockDown.callDelegate(true, dlgt, m_auction_id, m_bid_price);
        }
        
        public override void Parse(Dictionary<string, object> dict) {
            m_Response.Parse(dict);
        }

        public override string LoadResponseFile() {
			// Same loading steps, reading the AuctionImediateKnockDown asset.
			TextAsset txt = UnityEngine.Object.Instantiate(ResourceManager.Load("AuctionImediateKnockDown", typeof(TextAsset))) as TextAsset;
			string ret = txt.text;
			txt = null;
			Resources.UnloadUnusedAssets();
			return ret;
        }
    }
}
