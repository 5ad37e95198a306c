/*
 * Puts one of the user's monsters up for auction. TapSellButton runs the caller's callback and
 * then starts CoInputSell, which asks for a price while showing the user's DP. For a positive
 * price it fetches the commission fee. Once a fee has arrived, it shows a confirmation with the
 * monster name, price and fee, then sends the sell request and restarts the auction application.
 * m_Price, m_Fee and m_FeeReady pass data from one stage to the next. Init fills no text; it only
 * stores the record, monster and callback.
 */
#define UNITY_ASSERTIONS
using System.Collections;
using UnityEngine;

public class AuctionBidInfoSellBeforeScript : MonoBehaviour
{
    public SIM_AuctionInfoMerge m_auction_merge;
    public SIM_Monster m_monster;

    protected AuctionNS.CNetAuctionSellRequest m_NetAuctionSellRequest = new AuctionNS.CNetAuctionSellRequest();
    protected AuctionNS.AuctionNetAuctionCommissionFee m_NetAuctionCommissionFee = new AuctionNS.AuctionNetAuctionCommissionFee();

    /// <summary>
    /// Written from the input window. Used for the fee request, the confirmation window and the
    /// sell request.
    /// </summary>
    private int m_Price;
    private int m_Fee;
    /// <summary>
    /// Reset to false at the start of each fee fetch and set to true only after a fee is received,
    /// so the confirmation never shows a fee from an earlier attempt.
    /// </summary>
    private bool m_FeeReady;
    private System.Action m_ButtonTapped;

    /*==========================================================================*/
    /* システム関係
    /*--------------------------------------------------------------------------*/
    public void Init(SIM_Monster monster, SIM_AuctionInfoMerge auction_merge, System.Action ButtonTapped)
    {
        m_auction_merge = new SIM_AuctionInfoMerge(auction_merge);
        m_monster = monster;
        m_ButtonTapped = ButtonTapped;
    }

    private IEnumerator CoInputSell()
    {
        var window = Instantiate(ResourceManager.Load("SIM/Auction/Prefabs/InputSellWindow")) as GameObject;
        if (window == null) { yield break; }
        SceneManager.AppendSceneRoot(window);
        var script = window.GetComponent<InputSellWindowScript>();
        if (script == null) { yield break; }

        AuctionApplicationScript AuctionApplication = GameObject.Find("Application").GetComponent<AuctionApplicationScript>();
        // The user's DP must be set before GetText so the window can include it in its text.
        script.m_UserDP = AuctionApplication.GetUserDP();

        script.GetText();

        while (script.Status == InputSellWindowScript.STATUS.INPUT)
        {
            yield return null;
        }
        InputSellWindowScript.STATUS ret = script.Status;
        Destroy(window);
        switch (ret)
        {
            case InputSellWindowScript.STATUS.CANCEL:
            case InputSellWindowScript.STATUS.CLOSE:
                yield break;
            case InputSellWindowScript.STATUS.OK:
                m_Price = script.GetPrice();
                // A price of zero or less ends the flow with no fee request.
                if (m_Price > 0)
                {
                    yield return StartCoroutine(CoGetCommissionFee());
                    // If the fee could not be fetched, the flow stops here without any message or
                    // window.
                    if (!m_FeeReady) { yield break; }
                    yield return StartCoroutine(CoConfirmSell(ConfirmSellWindowScript.MESSAGE_TYPE.OK));
                }
                break;
        }
    }

    private IEnumerator CoGetCommissionFee()
    {
        AuctionApplicationScript AuctionApplication = GameObject.Find("Application").GetComponent<AuctionApplicationScript>();

        AuctionNetAccessScript m_NetAccess = AuctionApplication.m_NetAccess;
        // The indicator is stopped on every exit; m_FeeReady is set only when a fresh fee
        // was received.
        m_FeeReady = false;
        IndicatorView.Start();

        // Without a network access object no request is sent and no fee is set.
        if (m_NetAccess)
        {
            // The fee is requested for the price just entered.
            m_NetAuctionCommissionFee.Init(m_Price);
            yield return StartCoroutine(m_NetAccess.Access(m_NetAuctionCommissionFee));
        }
        else { IndicatorView.Stop(); yield break; }

        if (m_NetAuctionCommissionFee.IsError()) { IndicatorView.Stop(); yield break; }

        // Read only after the error check above, from the response's data.fee.
        m_Fee = m_NetAuctionCommissionFee.ResponseData.data.fee;
        m_FeeReady = true;

        IndicatorView.Stop();
    }

    /// <summary>
    /// Acceptance means any final status other than CANCEL or CLOSE. It sends the sell request and
    /// restarts the auction application.
    /// </summary>
    private IEnumerator CoConfirmSell(ConfirmSellWindowScript.MESSAGE_TYPE type)
    {
        AuctionApplicationScript AuctionApplication = GameObject.Find("Application").GetComponent<AuctionApplicationScript>();

        var window = Instantiate(ResourceManager.Load("SIM/Auction/Prefabs/ConfirmSellWindow")) as GameObject;
        if (window == null) { yield break; }
        SceneManager.AppendSceneRoot(window);
        var script = window.GetComponent<ConfirmSellWindowScript>();
        // This uses Report.GetMonsterName, where the bid confirmation uses the variant without
        // rarity.
        script.m_SellItemName = Report.GetMonsterName(m_monster);
        script.m_SellDP = m_Price;
        script.m_FeeDP = m_Fee;

        script.GetText(type);

        if (script == null) { yield break; }

        while (script.Status == ConfirmSellWindowScript.STATUS.INPUT)
        {
            yield return null;
        }
        ConfirmSellWindowScript.STATUS ret = script.Status;
        Destroy(window);
        switch (ret)
        {
            case ConfirmSellWindowScript.STATUS.CANCEL:
            case ConfirmSellWindowScript.STATUS.CLOSE:
                yield break;
            default:
                yield return StartCoroutine(CoSellNetAccess(AuctionApplication));
                // Restart runs after the sell request finishes, whether or not it reported an
                // error.
                AuctionApplication.Restart();
                break;
        }
    }

    private IEnumerator CoSellNetAccess(AuctionApplicationScript AuctionApplication)
    {
        if (AuctionApplication == null) { yield break; }

        // The monster is identified by its unique data u_id, cast to int, together with the chosen
        // price.
        m_NetAuctionSellRequest.Init((int)m_monster.uniqData.u_id, m_Price);

        yield return StartCoroutine(AuctionApplication.m_NetAccess.Access(m_NetAuctionSellRequest));

        if (m_NetAuctionSellRequest.IsError()) { yield break; }
    }

    /// <summary>
    /// The callback runs before the input window opens.
    /// </summary>
    void TapSellButton()
    {
        if (m_ButtonTapped != null)
        {
            m_ButtonTapped();
        }
        StartCoroutine(CoInputSell());
    }
}
