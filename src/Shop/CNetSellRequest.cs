/*
 * Wraps one auction sell call for a monster as a network access request. Init stores the monster
 * UID and the price, and CreateRequest passes both to SimAuctionSell. Parse fills the single
 * response object that GetCIResponse and ResponseData both return. LoadResponseFile returns
 * response text read from a bundled text resource.
 */
namespace Shop
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	
	public class CNetSellRequest : INetAccessRequest
	{
		protected int m_MonsterUID;
		protected int m_Price;
		
		public SimAuctionSellResponse ResponseData { get { return m_Response; } }
		protected SimAuctionSellResponse m_Response = new SimAuctionSellResponse();

		public CNetSellRequest()
		{
		}

		/// <summary>
		/// Call this before CreateRequest, because both values are sent exactly as given, with no
		/// range check.
		/// </summary>
		public void Init(int id, int price)
		{
			m_MonsterUID = id;
			m_Price = price;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAuctionSell.callDelegate(true, dlgt, m_MonsterUID, m_Price);
		}
		
		public override string LoadResponseFile()
		{
			// Instantiates a copy of the loaded TextAsset and reads its text, then drops the
			// reference so that UnloadUnusedAssets can free it.
			TextAsset ta = GameObject.Instantiate(ResourceManager.Load("desert_response/AuctionSell", typeof(TextAsset))) as TextAsset;
			string sCp = ta.text;
			ta = null;
			Resources.UnloadUnusedAssets();
			return sCp;
		}

		public override void Parse(Dictionary<string, System.Object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
