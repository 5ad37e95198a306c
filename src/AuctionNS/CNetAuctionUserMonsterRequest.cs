/*
 * Requests a page of the user's auction monsters with sort, filter, search and keyword settings.
 * Init must run before CreateRequest, which forwards the seven stored values to the server call in
 * the same order. Parse writes the reply into the single response object created with the
 * instance, so ResponseData and GetCIResponse return that same object.
 */
using Auction;
using System.Collections.Generic;
using UnityEngine;

namespace AuctionNS
{
    public class CNetAuctionUserMonsterRequest : INetAccessRequest
    {
        // パラメータ.
        protected int m_sort_key1;
        protected int m_sort_type1;
        protected int m_filter_race;
        protected int m_filter_rarity;
        protected int m_page;

        protected int m_search_type;
        protected string m_keyword;

        // レスポンス受け取り変数.
        protected SimAuctionUserMonsterResponse m_Response = new SimAuctionUserMonsterResponse();

        // コンストラクタ.
        public CNetAuctionUserMonsterRequest()
        {
        }

        public SimAuctionUserMonsterResponse ResponseData
        {
            get
            {
                return m_Response;
            }
        }

        // 初期化.
        public void Init(int sort_key1, int sort_type1, int filter_race, int filter_rarity, int page, int search_type, string keyword)
        {
            // Values are stored as given, with no range checks, and the keyword is passed through
            // unchanged even when null or empty.
            m_sort_key1 = sort_key1;
            m_sort_type1 = sort_type1;
            m_filter_race = filter_race;
            m_filter_rarity = filter_rarity;
            m_page = page;
            m_search_type = search_type;
            m_keyword = keyword;
        }

        public override CIResponse GetCIResponse()
        {
            return m_Response;
        }

        public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
        {
            return SimAuctionUserMonster.callDelegate(true, dlgt, m_sort_key1, m_sort_type1, m_filter_race, m_filter_rarity, m_page, m_search_type, m_keyword);
        }

        public override void Parse(Dictionary<string, object> dict)
        {
            m_Response.Parse(dict);
        }

        public override string LoadResponseFile() {
            // Instead of a server reply, this reads text from the bundled AuctionUserMonster
            // resource, using the same copy, read and release order as the sell-cancel request.
            TextAsset textAsset = (TextAsset)UnityEngine.Object.Instantiate(ResourceManager.Load("AuctionUserMonster", typeof(TextAsset)));
            string result = textAsset.text;
            textAsset = null;
            Resources.UnloadUnusedAssets();
            return result;
        }
    }
}
