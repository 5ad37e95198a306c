/*
 * Sends the collection pack request through Call and keeps its outcome in s_Result. Parse fills
 * s_Result from the reply dictionary, Error fills it with a code and message, and Reset clears it.
 */
using System.Collections.Generic;
using Shop;

/// <summary>
/// ショップ ガチャ用クラス
/// </summary>
public static class CShopCollectionPrefetch
{
	/// <summary>
	/// 払出し結果
	/// </summary>
	public static CNetPackCollectionRequest	s_Result;

	public static void Reset()
	{
		s_Result = null;
	}
	
	static public ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		return SimShopPackCollection.callDelegate(true, RecvWebResponseRoot);
	}

	static public CIResponse Parse(Dictionary<string, object> dict)
	{
		s_Result = new CNetPackCollectionRequest();
		s_Result.Parse(dict);
	
		return s_Result.GetCIResponse();
	}

	static public void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		s_Result = new CNetPackCollectionRequest();
		// A non-fatal error gets code 1 and a fatal one gets -1.
		s_Result.res_code = (isFatal == false) ? 1 : -1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}
