/*
 * Keeps the result of a fixed auction sell-list query in static state. Call sends the query with
 * constant arguments, Parse wraps a reply in a new request object stored in s_Result, and Error
 * stores one flagged as failed; Reset clears s_Result.
 */
using Auction;
public static class CAuctionPrefetch
{
    public static AuctionNS.CNetAuctionMonsterSellListRequest s_Result = null;
    public static void Reset()
    {
        s_Result = null;
    }
    public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
    {
        return SimAuctionMonsterSellList.callDelegate(
            true,
            RecvWebResponseRoot,
            0,
            1,
            -1,
            -1,
            1,
            -1,
            string.Empty);
    }

    public static CIResponse Parse(System.Collections.Generic.Dictionary<string, object> dict)
    {
        s_Result = new AuctionNS.CNetAuctionMonsterSellListRequest();
        s_Result.Parse(dict);
        return s_Result.GetCIResponse();
    }

    public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
    {
        s_Result = new AuctionNS.CNetAuctionMonsterSellListRequest();
        // res_code is -1 for a fatal error and 1 otherwise.
        s_Result.res_code = isFatal ? -1 : 1;
        s_Result.error = ServerConst.GetUnknownErrorMessage();
    }
}
