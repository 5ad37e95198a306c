/*
 * Shows one auction listing's starting price, bidder count and time left, and runs the bidding
 * flow when its hammer button is tapped. Init keeps a copy of the merged auction record, sets the
 * two icons' visibility and enabled state from bid_state, and fills the texts. TapBidButton runs
 * the caller's callback and then takes one of two paths. In the NUM_IDD_CANCEL state it opens the
 * immediate knock-down confirmation at the starting price; otherwise it goes from the bid input
 * window to the confirmation window to the bid request. m_Price carries the chosen amount between
 * these stages. Each window coroutine loads a prefab, waits every frame while its Status is INPUT,
 * destroys the window and branches on the final status.
 */
#define UNITY_ASSERTIONS
using System.Collections;
using UnityEngine;

public class AuctionBidInfoBidScript : MonoBehaviour
{
    /// <summary>
    /// The hammer is the only icon whose button Init may enable; the DP icon's button is always
    /// disabled.
    /// </summary>
    public GameObject m_BidIconHammer;
    public GameObject m_BidIconDP;
    public SpriteText m_SpriteTextLowestBidPrice;
    public SpriteText m_SpriteTextBidderCnt;
    public SpriteText m_SpriteTextBiddingPeriod;

    public SIM_AuctionInfoMerge m_auction_merge;
    public SIM_Monster m_monster;

    /// <summary>
    /// Both request objects live as long as this component and are reused, since each send calls
    /// Init on them with the current auction id and price.
    /// </summary>
    protected AuctionNS.CNetAuctionBidRequest m_NetAuctionBidRequest = new AuctionNS.CNetAuctionBidRequest();
    protected AuctionNS.CNetAuctionImediateKnockDownRequest m_NetAuctionImediateKnockDownRequest = new AuctionNS.CNetAuctionImediateKnockDownRequest();

    /// <summary>
    /// Written by CoInputBid from the input window, or set to start_price by TapBidButton. Read by
    /// the confirmation window text and by both network requests.
    /// </summary>
    private int m_Price;
    private System.Action m_ButtonTapped;

    /* ============================================================ */
    // SetShowIcon;
    /* ============================================================ */
    protected void SetShowIcon(GameObject obj, bool isShow, bool dark = false)
    {
        // Hiding moves the object to z = 20 and showing moves it to z = 0, so the object stays
        // active and its x and y are kept.
        Vector3 pos = obj.transform.localPosition;
        obj.transform.localPosition = new Vector3(pos.x, pos.y, isShow ? 0 : 20);
        if (dark)
        {
            SpriteRoot sr = obj.GetComponent<SpriteRoot>();
            if (sr != null)
            {
                // Unity multiplies all four channels, alpha included, when a Color is multiplied
                // by a float. Each darkening call halves the current colour, so two calls leave a
                // quarter.
                sr.Color = sr.color * 0.5f;
            }
        }
    }
    /* ============================================================ */
    // ボタン有効無効設定
    /* ============================================================ */
    private void ButtonStateSet(GameObject button, bool enable)
    {
        // Objects without a UIButton are left untouched.
        UIButton uibutton = button.GetComponent<UIButton>();
        if (uibutton == null) { return; }
        // Both the component flag and the control flag are set, so a disabled button neither
        // updates nor accepts input.
        uibutton.enabled = enable;
        uibutton.controlIsEnabled = enable;
    }
    /*==========================================================================*/
    /* 指定した秒の　日、時間　の形式にして返す 入札所
    /*--------------------------------------------------------------------------*/
    /* 引数：long　second : int秒
    /* 戻値：返す値 string : (00:00) の表示
    /*==========================================================================*/
    public static string GetStringFromSecondToDay_Bid(long second)
    {
        // Leftover seconds under a minute are dropped. Example: 93784 gives d = 1 with 7384 left,
        // h = 2 with 184 left, m = 3 and 4 seconds discarded, which yields "1" plus the localized
        // day text, a newline and "02:03".
        long d = second / (60 * 60 * 24);
        second -= d * 60 * 60 * 24;
        long h = second / (60 * 60);
        second -= h * 60 * 60;
        long m = second / 60;
        second -= m * 60;

        // Under one day the result is "hh:mm" with hours 0 to 23, e.g. 3600 gives "01:00".
        if (d >= 1)
        {
            return string.Format("{0:d1}{1}\n{2:d2}:{3:d2}", d, MLTable.GetString((ushort)VsUserCommon.COMMON_DAY_SHORT), h, m);
        }
        return string.Format("{0:d2}:{1:d2}", h, m);
    }
    /*==========================================================================*/
    /* システム関係
    /*--------------------------------------------------------------------------*/
    public void Init(SIM_Monster monster, SIM_AuctionInfoMerge auction_merge, System.Action ButtonTapped)
    {
        m_ButtonTapped = ButtonTapped;
        // A copy is stored for the later network requests, while the texts below read directly
        // from the argument.
        m_auction_merge = new SIM_AuctionInfoMerge(auction_merge);
        m_monster = monster;

        ButtonStateSet(m_BidIconDP, false);

        // A bid_state not listed here leaves both icons and the hammer button as the prefab has
        // them. The hammer is tappable only in NUM_SELLER_ENT and NUM_IDD_CANCEL. In NUM_BUYER_WIN
        // and NUM_BUYER_LOSE it is shown darkened and disabled.
        switch (auction_merge.bid_state)
        {
            case (int)ws2.Server.Definition.Const.BID_STATE.NUM_NOBID://入札なしで終了→落札者不在として出品者に帰ってくる
                SetShowIcon(m_BidIconHammer, false);
                SetShowIcon(m_BidIconDP, true);
                ButtonStateSet(m_BidIconHammer, false);
                break;
            case (int)ws2.Server.Definition.Const.BID_STATE.NUM_SELLER_ENT:
                SetShowIcon(m_BidIconHammer, true);
                SetShowIcon(m_BidIconDP, false);
                ButtonStateSet(m_BidIconHammer, true);
                break;
            case (int)ws2.Server.Definition.Const.BID_STATE.NUM_BUYER_WIN:
                SetShowIcon(m_BidIconHammer, true, true);
                SetShowIcon(m_BidIconDP, false);
                ButtonStateSet(m_BidIconHammer, false);
                break;
            case (int)ws2.Server.Definition.Const.BID_STATE.NUM_BUYER_LOSE:
                SetShowIcon(m_BidIconHammer, true, true);
                SetShowIcon(m_BidIconDP, false);
                ButtonStateSet(m_BidIconHammer, false);
                break;
            case (int)ws2.Server.Definition.Const.BID_STATE.NUM_IDD_CANCEL:
                SetShowIcon(m_BidIconHammer, true);
                SetShowIcon(m_BidIconDP, false);
                ButtonStateSet(m_BidIconHammer, true);
                break;
        }
        // "#,0" gives group separators and no decimals, e.g. 1234567 becomes "1,234,567" under a
        // culture that uses commas.
        m_SpriteTextLowestBidPrice.Text = string.Format("{0:#,0}", auction_merge.start_price);
        m_SpriteTextBidderCnt.Text = string.Format("{0:#,0}", auction_merge.bid_num);
        // A remaining time of zero or less shows the localized expired text instead of a
        // countdown.
        long sec = ServerWebAccessMain.GetSecondsRemaining(auction_merge.deadline_tm);
        if (sec <= 0)
        {
            // 期限切れ
            m_SpriteTextBiddingPeriod.Text = MLTable.GetString((ushort)AuctionUICommon.CIND.BID_ITEMINFO_EXPIRED);
        }
        else
        {
            m_SpriteTextBiddingPeriod.Text = GetStringFromSecondToDay_Bid(sec);
        }
    }
    /// <summary>
    /// The bid path: a count check, then the input window, then the confirmation.
    /// </summary>
    private IEnumerator CoInputBid()
    {
        AuctionApplicationScript AuctionApplication = GameObject.Find("Application").GetComponent<AuctionApplicationScript>();
        // With more than 10 bids, that is 11 or more, the error window is shown and no input
        // window opens.
        if (AuctionApplication.m_User_BidNum > 10)
        {
            yield return StartCoroutine(CoErrorBid());
            yield break;
        }

        var window = Instantiate(ResourceManager.Load("SIM/Auction/Prefabs/InputBidWindow")) as GameObject;
        if (window == null) { yield break; }
        SceneManager.AppendSceneRoot(window);
        var script = window.GetComponent<InputBidWindowScript>();
        if (script == null) { yield break; }

        while (script.Status == InputBidWindowScript.STATUS.INPUT)
        {
            yield return null;
        }
        // The status is read before Destroy because the script belongs to the window being
        // destroyed.
        InputBidWindowScript.STATUS ret = script.Status;
        Destroy(window);
        switch (ret)
        {
            case InputBidWindowScript.STATUS.CANCEL:
            case InputBidWindowScript.STATUS.CLOSE:
                yield break;
            case InputBidWindowScript.STATUS.OK:
                m_Price = script.GetPrice();
                // An amount of zero or less ends the flow without a confirmation or a request.
                if (m_Price > 0)
                {
                    yield return StartCoroutine(CoConfirmBid(ConfirmBidWindowScript.MESSAGE_TYPE.OK));
                }
                break;
        }
    }

    /// <summary>
    /// Shows the confirmation window for m_Price. Any final status other than CANCEL or CLOSE sends
    /// the bid and then restarts the auction application.
    /// </summary>
    private IEnumerator CoConfirmBid(ConfirmBidWindowScript.MESSAGE_TYPE type)
    {
        AuctionApplicationScript AuctionApplication = GameObject.Find("Application").GetComponent<AuctionApplicationScript>();

        var window = Instantiate(ResourceManager.Load("SIM/Auction/Prefabs/ConfirmBidWindow")) as GameObject;
        if (window == null) { yield break; }
        SceneManager.AppendSceneRoot(window);
        var script = window.GetComponent<ConfirmBidWindowScript>();
        MonsterDataBase.Monster m = AppGlobal.GetMonster(m_monster.m_id);
        script.m_BidItemRarity = SIM_AuctionInfoMerge.GetRarity(m.rarity);
        script.m_BidItemName = Report.GetMonsterNameNoRarity(m_monster);
        script.m_UserDP = m_Price.ToString();

        // The second argument is false here and true in the knock-down confirmation. That is the
        // only difference in how the two flows build the window text.
        script.GetText(type, false);

        if (script == null) { yield break; }

        while (script.Status == ConfirmBidWindowScript.STATUS.INPUT)
        {
            yield return null;
        }
        ConfirmBidWindowScript.STATUS ret = script.Status;
        Destroy(window);
        switch (ret)
        {
            case ConfirmBidWindowScript.STATUS.CANCEL:
            case ConfirmBidWindowScript.STATUS.CLOSE:
                yield break;
            // Every status other than CANCEL and CLOSE counts as acceptance.
            default:
                yield return StartCoroutine(CoBidNetAccess(AuctionApplication));
                // Restart runs after the request coroutine finishes, whether or not the request
                // reported an error.
                AuctionApplication.Restart();
                break;
        }
    }

    /// <summary>
    /// Sends the bid for the stored auction id at m_Price through the application's network access
    /// and waits for it to complete.
    /// </summary>
    private IEnumerator CoBidNetAccess(AuctionApplicationScript AuctionApplication)
    {
        if (AuctionApplication == null) { yield break; }

        m_NetAuctionBidRequest.Init(m_auction_merge.auction_id, m_Price);

        yield return StartCoroutine(AuctionApplication.m_NetAccess.Access(m_NetAuctionBidRequest));

        if (m_NetAuctionBidRequest.IsError()) { yield break; }
    }

    /// <summary>
    /// Works like CoConfirmBid, but m_Price already holds start_price from TapBidButton, and
    /// acceptance sends the immediate knock-down request instead of a bid.
    /// </summary>
    private IEnumerator CoConfirmImediateKnockDown()
    {
        AuctionApplicationScript AuctionApplication = GameObject.Find("Application").GetComponent<AuctionApplicationScript>();

        var window = Instantiate(ResourceManager.Load("SIM/Auction/Prefabs/ConfirmBidWindow")) as GameObject;
        if (window == null) { yield break; }
        SceneManager.AppendSceneRoot(window);
        var script = window.GetComponent<ConfirmBidWindowScript>();
        MonsterDataBase.Monster m = AppGlobal.GetMonster(m_monster.m_id);
        script.m_BidItemRarity = SIM_AuctionInfoMerge.GetRarity(m.rarity);
        script.m_BidItemName = Report.GetMonsterNameNoRarity(m_monster);
        script.m_UserDP = m_Price.ToString();

        script.GetText(ConfirmBidWindowScript.MESSAGE_TYPE.OK, true);

        if (script == null) { yield break; }

        while (script.Status == ConfirmBidWindowScript.STATUS.INPUT)
        {
            yield return null;
        }
        ConfirmBidWindowScript.STATUS ret = script.Status;
        Destroy(window);
        switch (ret)
        {
            case ConfirmBidWindowScript.STATUS.CANCEL:
            case ConfirmBidWindowScript.STATUS.CLOSE:
                yield break;
            default:
                yield return StartCoroutine(CoImediateKnockDownNetAccess(AuctionApplication));
                AuctionApplication.Restart();
                break;
        }
    }

    /// <summary>
    /// Sends the immediate knock-down request for the stored auction id at m_Price and waits for it
    /// to complete.
    /// </summary>
    private IEnumerator CoImediateKnockDownNetAccess(AuctionApplicationScript AuctionApplication)
    {
        if (AuctionApplication == null) { yield break; }

        m_NetAuctionImediateKnockDownRequest.Init(m_auction_merge.auction_id, m_Price);

        yield return StartCoroutine(AuctionApplication.m_NetAccess.Access(m_NetAuctionImediateKnockDownRequest));

        if (m_NetAuctionImediateKnockDownRequest.IsError()) { yield break; }
    }

    /// <summary>
    /// Shows the bid-count error window and waits until it is dismissed. Every final status simply
    /// ends the coroutine.
    /// </summary>
    private IEnumerator CoErrorBid()
    {
        var window = Instantiate(ResourceManager.Load("SIM/Auction/Prefabs/ErrorBidWindow")) as GameObject;
        if (window == null) { yield break; }
        SceneManager.AppendSceneRoot(window);
        var script = window.GetComponent<ErrorBidWindowScript>();
        if (script == null) { yield break; }

        while (script.Status == ErrorBidWindowScript.STATUS.INPUT)
        {
            yield return null;
        }
        ErrorBidWindowScript.STATUS ret = script.Status;
        Destroy(window);
        switch (ret)
        {
            case ErrorBidWindowScript.STATUS.CANCEL:
            case ErrorBidWindowScript.STATUS.CLOSE:
                yield break;
            default:
                yield break;
        }
    }

    /// <summary>
    /// The callback runs first, before any window opens. The listing's stored bid_state then
    /// decides between knock-down at the starting price and a normal bid.
    /// </summary>
    void TapBidButton()
    {
        if (m_ButtonTapped != null)
        {
            m_ButtonTapped();
        }
        if (m_auction_merge.bid_state == (int)ws2.Server.Definition.Const.BID_STATE.NUM_IDD_CANCEL)
        {
            //即決
            m_Price = m_auction_merge.start_price;
            StartCoroutine(CoConfirmImediateKnockDown());
        }
        else
        {
            StartCoroutine(CoInputBid());
        }
    }
}
