/*
 * Sends one of two shop requests and keeps the parsed outcome in the static field that matches it.
 * Call reads a flag from AppGlobal into JumpCostUp and chooses between the special select request
 * and the pack gacha request. Parse and Error branch on that same stored flag, so they act on
 * whichever request type the latest Call chose. Reset clears both fields.
 */
using System.Collections.Generic;
using Shop;

/// <summary>
/// ショップ ガチャ用クラス
/// </summary>
public static class CShopPrefetch
{
	static bool JumpCostUp = false;
	
	/// <summary>
	/// 払出し結果
	/// </summary>
	public static CNetSpecialSelectRequest	s_NetRequestSpecialSelect;
	public static CNetPacksRequest			s_NetRequestPacks;

	public static void Reset()
	{
		s_NetRequestSpecialSelect = null;
		s_NetRequestPacks = null;
	}
	
	static public ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		// JumpCostUp is passed by ref and keeps its value after Call returns, because Parse and
		// Error both read it later.
		AppGlobal.GetShopCostUpJump( ref JumpCostUp );

		if( JumpCostUp == true ){
			return SimShopSpecialSelect.callDelegate(true, RecvWebResponseRoot);
		}
		
		return SimShopPackGacha.callDelegate(true, RecvWebResponseRoot);
	}

	static public CIResponse Parse(Dictionary<string, object> dict)
	{
		if( JumpCostUp == true ){
			s_NetRequestSpecialSelect = new CNetSpecialSelectRequest();
			s_NetRequestSpecialSelect.Parse(dict);
		
			return s_NetRequestSpecialSelect.GetCIResponse();
		}

		s_NetRequestPacks = new CNetPacksRequest();
		s_NetRequestPacks.Parse(dict);
	
		return s_NetRequestPacks.GetCIResponse();
	}

	static public void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		CIResponse ci;
		if( JumpCostUp == true ){
			s_NetRequestSpecialSelect = new Shop.CNetSpecialSelectRequest();
			ci = s_NetRequestSpecialSelect.GetCIResponse();
		}else{

			s_NetRequestPacks = new Shop.CNetPacksRequest();
			ci = s_NetRequestPacks.GetCIResponse();
		}

		// The code and message are set on the CIResponse from GetCIResponse, not on the new
		// request object itself. A non-fatal error gets 1 and a fatal one gets -1.
		ci.res_code = (isFatal == false) ? 1 : -1;
		ci.error = ServerConst.GetUnknownErrorMessage();
	}
}
