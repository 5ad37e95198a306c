/*
 * Fills a read-only panel for a listing with bids. It shows the starting price, bidder count,
 * remaining time and highest price. Init keeps its own copy of the merged record. The panel has no
 * buttons or network access.
 */
#define UNITY_ASSERTIONS
using UnityEngine;

public class AuctionBidInfoSellAfterBidScript : MonoBehaviour
{
    public SIM_AuctionInfoMerge m_auction_merge;
    public SIM_Monster m_monster;
    public SpriteText m_SpriteTextLowestBidPrice;
    public SpriteText m_SpriteTextBidderCnt;
    public SpriteText m_SpriteTextBiddingPeriod;
    public SpriteText m_SpriteTextHighestBiddingPrice;

    /*==========================================================================*/
    /* システム関係
    /*--------------------------------------------------------------------------*/
    public void Init(SIM_Monster monster, SIM_AuctionInfoMerge auction_merge)
    {
        m_auction_merge = new SIM_AuctionInfoMerge(auction_merge);
        m_monster = monster;
        m_SpriteTextLowestBidPrice.Text = string.Format("{0:#,0}", auction_merge.start_price);
        m_SpriteTextBidderCnt.Text = string.Format("{0:#,0}", auction_merge.bid_num);
        // Unlike the bid panel, there is no separate expired branch here. Any remaining seconds,
        // zero or negative included, go straight to the shared ServerWebAccessMain formatter.
        long sec = ServerWebAccessMain.GetSecondsRemaining(auction_merge.deadline_tm);
        m_SpriteTextBiddingPeriod.Text = ServerWebAccessMain.GetStringFromSecondToDay(sec);
        m_SpriteTextHighestBiddingPrice.Text = string.Format("{0:#,0}", auction_merge.highest_price);
        
    }
}
