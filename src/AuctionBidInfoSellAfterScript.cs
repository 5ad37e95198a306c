/*
 * Shows an active listing's starting price, bidder count and remaining time, and lets its owner
 * withdraw it. TapSellCancelButton runs the caller's callback and then starts CoSellCancel.
 * CoSellCancel sends a cancel request for the stored auction id and then restarts the auction
 * application. No confirmation window is shown before the request.
 */
#define UNITY_ASSERTIONS
using System;
using System.Collections;
using UnityEngine;

public class AuctionBidInfoSellAfterScript : MonoBehaviour
{
    public SIM_AuctionInfoMerge m_auction_merge;
    public SIM_Monster m_monster;

    public SpriteText m_SpriteTextLowestBidPrice;
    public SpriteText m_SpriteTextBidderCnt;
    public SpriteText m_SpriteTextBiddingPeriod;

    /// <summary>
    /// Supplied by Init and called at the start of every cancel tap, before the request is sent.
    /// </summary>
    private System.Action m_ButtonTapped;

    /// <summary>
    /// Reused for every cancel. Init sets the auction id before each send.
    /// </summary>
    protected AuctionNS.CNetAuctionSellCancelRequest m_NetAuctionSellCancelRequest = new AuctionNS.CNetAuctionSellCancelRequest();
    
    /*==========================================================================*/
    /* システム関係
    /*--------------------------------------------------------------------------*/
    public void Init(SIM_Monster monster, SIM_AuctionInfoMerge auction_merge, System.Action ButtonTapped)
    {
        m_ButtonTapped = ButtonTapped;
        // The copied record is what later supplies auction_id to the cancel request.
        m_auction_merge = new SIM_AuctionInfoMerge(auction_merge);
        m_monster = monster;
        m_SpriteTextLowestBidPrice.Text = string.Format("{0:#,0}", auction_merge.start_price);
        m_SpriteTextBidderCnt.Text = string.Format("{0:#,0}", auction_merge.bid_num);
        long sec = ServerWebAccessMain.GetSecondsRemaining(auction_merge.deadline_tm);
        m_SpriteTextBiddingPeriod.Text = ServerWebAccessMain.GetStringFromSecondToDay(sec);
    }

    /// <summary>
    /// Restart follows the request whether or not it reported an error, so the view is rebuilt
    /// either way.
    /// </summary>
    IEnumerator CoSellCancel()
    {
        AuctionApplicationScript AuctionApplication = GameObject.Find("Application").GetComponent<AuctionApplicationScript>();

        yield return StartCoroutine(CoSellCancelNetAccess(AuctionApplication));

        AuctionApplication.Restart();
    }

    private IEnumerator CoSellCancelNetAccess(AuctionApplicationScript AuctionApplication)
    {
        if (AuctionApplication == null) { yield break; }

        // The cancel request carries only the auction id, with no price.
        m_NetAuctionSellCancelRequest.Init(m_auction_merge.auction_id);

        yield return StartCoroutine(AuctionApplication.m_NetAccess.Access(m_NetAuctionSellCancelRequest));

        if (m_NetAuctionSellCancelRequest.IsError()) { yield break; }
    }

    void TapSellCancelButton()
    {
        if (m_ButtonTapped != null)
        {
            m_ButtonTapped();
        }
        // The cancel is sent immediately after the callback.
        StartCoroutine(CoSellCancel());
    }
}
