/*
 * Two network requests for the special shop: one buys a special item by ID, the other fetches the
 * special catalog list. Each owns one response object, created once and reused. CreateRequest
 * builds the web call, Parse fills that same response from a decoded dictionary, and
 * LoadResponseFile reads a bundled text asset instead of a server reply. For the purchase request,
 * Init must set the ID before CreateRequest, because the ID is only read there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Shop {
// 特別販売購入リクエスト
public class CNetSpecialPurchaseRequest : INetAccessRequest {

	public void Init( int id ) {
		m_ID = id;
	}

	/// <summary>
	/// Item ID sent with the purchase; it stays 0 until Init is called.
	/// </summary>
	protected	int		m_ID;

	protected SimShopSpecialPurchaseResponse m_Response = new SimShopSpecialPurchaseResponse();
	public SimShopSpecialPurchaseResponse ResponseData{ get{ return m_Response; }}

	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt ) {
		return SimShopSpecialPurchase.callDelegate( true, dlgt, m_ID );
	}

	public override string LoadResponseFile() {
		UnityEngine.Object obj = ResourceManager.Load("lormenia_response/ShopPurchase",typeof(TextAsset));
		TextAsset textAsset = UnityEngine.Object.Instantiate(obj) as TextAsset;
		string text = textAsset.text;
		// The local reference is dropped before UnloadUnusedAssets so this method no longer holds
		// the copy; the text has already been taken out.
		textAsset = null;
		Resources.UnloadUnusedAssets();
		
		return text;
	}

	public override void Parse( Dictionary<string,object> dict )
	{
		m_Response.Parse( dict );
	}
}	// class CNetSpecialPurchaseRequest

// 特別販売内容リクエスト
public class CNetSpecialSelectRequest : INetAccessRequest {
	protected SimShopSpecialSelectResponse m_Response = new SimShopSpecialSelectResponse();
	public SimShopSpecialSelectResponse ResponseData{ get{ return m_Response; }}
	
	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}
	
	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		return SimShopSpecialSelect.callDelegate(true, dlgt);
	}
	
	public override string LoadResponseFile()
	{
		// レスポンスファイルをロード
		UnityEngine.Object obj = ResourceManager.Load("lormenia_response/ShopSelect",typeof(TextAsset));
		TextAsset textAsset = UnityEngine.Object.Instantiate(obj) as TextAsset;
		string text = textAsset.text;
		textAsset = null;
		Resources.UnloadUnusedAssets();
		return text;
	}
	
	public override void Parse(Dictionary<string,object> dict)
	{
		m_Response.Parse( dict );
	}
}	// class CNetSpecialSelectRequest
}	// namespace Shop
