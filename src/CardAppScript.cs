/*
 * Builds a scrolling list of auction cards from one of three server results: sell listings, the
 * user's own monsters, or current bids. Each Init overload clears the old list, builds one card
 * per entry from m_AuctionLineupCard, and wraps each card in a list item container in m_List.
 * Cards is the working list. Search and Filter remove non-matching cards from it and rebuild the
 * scroll list from what remains. Tapping a card opens at most one detail window at a time, tracked
 * in instanceCardWindow. AuctionCardPrefabs loads the shared prefab set once in Awake and is
 * passed to every card.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;


public class AuctionCardAppScript : MonoBehaviour
{
    public UIScrollList m_List;
    public ArrowSliderScript m_Slider;
    public UnityEngine.GameObject m_AuctionLineupCard;
    /// <summary>
    /// Non-null while a detail window is open. It is cleared by CloseCardWindow through the
    /// window's close delegate, or when the window has no script.
    /// </summary>
    protected GameObject instanceCardWindow;

    // CardMiniPrefab.
    private AuctionCardPrefabs m_CardPrefabs = new AuctionCardPrefabs();

    // カードデータリスト.
    protected List<AuctionLineupCardScript> Cards = new List<AuctionLineupCardScript>();

    /// <summary>
    /// Each card gets a fresh container, is placed at x = -256, and is parented under that
    /// container. The slider is adjusted once after all cards have been added.
    /// </summary>
    void CardSetList(UIScrollList list, List<AuctionLineupCardScript> cards)
    {
        GameObject item = null;
        for (int i = 0; i < cards.Count; ++i)
        {
            AuctionLineupCardScript card = cards[i];
            item = instantiateListItemContainer();
            card.transform.position = new Vector3(-256.0f, 0.0f, 0.0f);
            card.transform.parent = item.transform;
            list.AddItem(item);
        }
        m_Slider.AdjustSlider();
    }

    private static GameObject instantiateListItemContainer()
    {
        GameObject item = new GameObject("List Item Container");
        item.AddComponent<UIListItemContainer>();
        return item;
    }

    // カード設定.
    void SetupCard(List<AuctionLineupCardScript> list, SIM_Monster mns, SIM_AuctionInfoMerge auction_merge)
    {
        // カード生成.
        var AuctionLineupCardPrefab = Instantiate(m_AuctionLineupCard) as GameObject;
        // If instantiation or the card script fails, the card is skipped and the list simply gets
        // one entry fewer.
        if (AuctionLineupCardPrefab == null) { return; }
        AuctionLineupCardPrefab.SetActive(true);

        var Card = AuctionLineupCardPrefab.GetComponent<AuctionLineupCardScript>();
        if (Card == null) { return; }

        // カード設定.
        Card.Init(m_CardPrefabs, mns, auction_merge, new AuctionLineupCardScript.CardTapped(TapCard), new System.Action(TapSubItemButton));

        // カードをリスト管理に加える.
        list.Add(Card);
    }

    void SetupCard(SIM_Monster mns, SIM_AuctionInfoMerge auction_merge)
    {
        SetupCard(Cards, mns, auction_merge);
    }

    /// <summary>
    /// Cards is left null, so Init must create a new list before adding cards or calling InitEtc.
    /// </summary>
    public void Clear()
    {
        Cards = null;
        if (m_List)
        {
            m_List.ClearList(true);
        }
        // The unused-asset unload and the forced garbage collection run on every Clear, and
        // therefore on every Init.
        AppGlobal.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void Awake()
    {
        m_CardPrefabs.Init();
    }

    public void Init(SIM_AuctionMonsterSellList data)
    {
        Clear();

        // リストを作る.
        Cards = new List<AuctionLineupCardScript>();
        // One merge object is reused for every entry, and only the listed fields are overwritten
        // on each pass. Fields this overload never sets, such as highest_price here, keep their
        // default values.
        SIM_AuctionInfoMerge info_merge = new SIM_AuctionInfoMerge();
        for (int i = 0; i < data.sell_monsters.Length; ++i)
        {
            info_merge.auction_id = data.sell_monsters[i].auction_id;
            info_merge.start_price = data.sell_monsters[i].start_price;
            info_merge.bid_num = data.sell_monsters[i].bid_num;
            info_merge.deadline_tm = data.sell_monsters[i].deadline_tm;
            info_merge.bid_state = data.sell_monsters[i].bid_state;
            SetupCard(data.sell_monsters[i].monster, info_merge);
        }
        InitEtc();
    }

    public void Init(SIM_AuctionUserMonster data)
    {
        Clear();

        // リストを作る.
        Cards = new List<AuctionLineupCardScript>();
        // bid_state is not set in this overload, so it keeps its default value for every card.
        SIM_AuctionInfoMerge info_merge = new SIM_AuctionInfoMerge();
        for (int i = 0; i < data.monsters.Length; ++i)
        {
            info_merge.auction_id = data.monsters[i].auction_id;
            info_merge.start_price = data.monsters[i].start_price;
            info_merge.highest_price = data.monsters[i].highest_price;
            info_merge.bid_num = data.monsters[i].bid_num;
            info_merge.deadline_tm = data.monsters[i].deadline_tm;
            SetupCard(data.monsters[i].monster, info_merge);
        }
        InitEtc();
    }

    public void Init(SIM_AuctionBiddingList data)
    {
        Clear();

        // リストを作る.
        Cards = new List<AuctionLineupCardScript>();
        // This overload sets bid_price instead of bid_state or highest_price.
        SIM_AuctionInfoMerge info_merge = new SIM_AuctionInfoMerge();
        for (int i = 0; i < data.bid_monsters.Length; ++i)
        {
            info_merge.auction_id = data.bid_monsters[i].auction_id;
            info_merge.start_price = data.bid_monsters[i].start_price;
            info_merge.bid_price = data.bid_monsters[i].bid_price;
            info_merge.bid_num = data.bid_monsters[i].bid_num;
            info_merge.deadline_tm = data.bid_monsters[i].deadline_tm;
            SetupCard(data.bid_monsters[i].monster, info_merge);
        }
        InitEtc();
    }

    public void InitEtc()
    {
        CardSetList(m_List, Cards);
    }

    /// <summary>
    /// カードの名前から検索した値を返す
    /// </summary>
    /// <param name="keyword">キーワード</param>
    /// <returns>検索にHITした数</returns>
    public int Search(int searchType, string keyword)
    {
        int ret = 0;
        ret = Search(Cards, searchType, keyword);
        if (keyword.Length != 0)
        {
            foreach (AuctionLineupCardScript card in Cards) { card.transform.parent = null; }
            m_List.ClearList(true);
            CardSetList(m_List, Cards);
        }
        return ret;
    }

    /// <summary>
    /// keyword is used as a regular expression pattern, not as literal text; for example "."
    /// matches any non-empty name. searchType 1 tests the card name and 2 tests the skill names.
    /// Any other type removes nothing and returns 0. The result counts matches, not remaining
    /// cards.
    /// </summary>
    public int Search(List<AuctionLineupCardScript> CardList, int searchType, string keyword)
    {
        System.Collections.ArrayList ng_num = new System.Collections.ArrayList();
        int ok_num = 0;
        if (keyword.Length != 0)
        {
            for (int i = 0; i < CardList.Count; ++i)
            {
                AuctionLineupCardScript card = CardList[i];
                if (searchType == 1) // カード名
                {
                    if (!Regex.Match(card.m_CardNameText.Text, keyword).Success)
                    {
                        ng_num.Add(i);
                    }
                    else
                    {
                        ++ok_num;
                    }
                }
                else if (searchType == 2) // スキル名
                {
                    // A card matches if any skill text matches. A card with no skills is neither
                    // counted nor removed. A card is marked for removal only when the last slot is
                    // checked and is non-null, so a null last slot leaves a non-matching card in
                    // place.
                    for (int j = 0; j < card.m_SkillCount; ++j )
                    {
                        if (card.m_SkillNameText[j] != null)
                        {
                            if (Regex.Match(card.m_SkillNameText[j].Text, keyword).Success)//OKなら許可
                            {
                                ++ok_num;
                                break;
                            }
                            else
                            {
                                if (j == (card.m_SkillCount - 1))//最後までOKがでなかったら
                                {
                                    ng_num.Add(i);
                                }
                            }
                        }
                    }
                }
            }
        }
        else {
            return CardList.Count;
        }

        //非該当のカードを一時配列から探して削除する処理
        //降順(最大インデックスから)で検索して、該当する場合は抹消する
        for (int i = ng_num.Count - 1; i > -1; --i)
        {
            CardList.RemoveAt((int)ng_num[i]);
        }
        return ok_num;
    }

    /// <summary>
    /// 種族で絞り込んだ値を返す
    /// </summary>
    /// <param name="RaseID">種族</param>
    /// <returns>絞込にHITした数</returns>
    public int Filter(int RaseID, int RarityID)
    {
        int ret = 0;
        ret = Filter(Cards, RaseID, RarityID);
        if (RaseID != 0 || RarityID >= 0)
        {
            foreach (AuctionLineupCardScript card in Cards) { card.transform.parent = null; }
            m_List.ClearList(true);
            CardSetList(m_List, Cards);
        }
        return ret;
    }

    /// <summary>
    /// Returns the number of cards left after filtering. A card whose m_RaseID is 0 passes a race
    /// filter of 1 but no other race. Example: RaseID 1 with RarityID -1 keeps race 0 and race 1
    /// cards and drops a race 2 card.
    /// </summary>
    public int Filter(List<AuctionLineupCardScript> CardList, int RaseID, int RarityID)
    {
        System.Collections.ArrayList ng_num = new System.Collections.ArrayList();
        if (RaseID != 0 || RarityID >= 0)
        {
            for (int i = 0; i < CardList.Count; ++i)
            {
                AuctionLineupCardScript card = CardList[i];
                //RaseIDのみで絞り込み
                if (RarityID < 0 && RaseID != 0)
                {
                    if (card.m_RaseID != RaseID)
                    {
                        if (card.m_RaseID == 0)
                        {
                            if (RaseID != 1)
                            {
                                ng_num.Add(i);
                                continue;
                            }
                        }
                        else
                        {
                            ng_num.Add(i);
                            continue;
                        }
                    }
                }
                //RarityIDのみで絞り込み
                if (RaseID == 0 && RarityID >= 0)
                {
                    if (card.m_RarityID != RarityID)
                    {
                        ng_num.Add(i);
                        continue;
                    }
                }
                //両方で絞り込み
                if (RarityID > -1 && RaseID != 0)
                {
                    if (card.m_RaseID != RaseID)
                    {
                        if (card.m_RaseID == 0)
                        {
                            if (RaseID != 1)
                            {
                                ng_num.Add(i);
                                continue;
                            }
                            else
                            {
                                // A race-0 card under a race-1 filter is kept only if its rarity
                                // matches.
                                if (card.m_RarityID != RarityID)
                                {
                                    ng_num.Add(i);
                                }
                                continue;
                            }
                        }
                        else
                        {
                            ng_num.Add(i);
                            continue;
                        }
                    }
                    if (card.m_RarityID != RarityID)
                    {
                        ng_num.Add(i);
                        continue;
                    }
                }
            }
            // Removal runs from the highest marked index down, for the same reason as in Search.
            for (int i = ng_num.Count - 1; i > -1; --i)
            {
                CardList.RemoveAt((int)ng_num[i]);
            }
        }
        return CardList.Count;
    }


    /// <summary>
    /// カードをタップ.
    /// </summary>
    /// <param name="card">カード.</param>
    private void TapCard(SIM_Monster monster)
    {
        // While a detail window is open, further card taps are ignored.
        if (instanceCardWindow != null)
        {
            return;
        }

        // カードウィンドウ生成.
        instanceCardWindow = Instantiate(ResourceManager.Load("SIM/Auction/Prefabs/AuctionLineupCardWindow")) as GameObject;
        if (instanceCardWindow == null)
        {
            return;
        }
        SceneManager.AppendSceneRoot(instanceCardWindow);
        Vector3 Pos = instanceCardWindow.transform.position;
        // The window is moved to z = -1. Its world position is written into localPosition with
        // only z changed.
        Pos.z = -1.0f;
        instanceCardWindow.transform.localPosition = Pos;

        // ウィンドウスクリプト取得.
        AuctionLineupCardWindowScript AuctionLineupCardWindow = instanceCardWindow.GetComponent<AuctionLineupCardWindowScript>();
        if (AuctionLineupCardWindow == null)
        {
            Destroy(instanceCardWindow);
            instanceCardWindow = null;
            return;
        }

        // ウィンドウ設定.
        AuctionLineupCardWindow.SetInitData(monster);
        // Closing the window clears instanceCardWindow through this delegate, which allows the
        // next tap to open a new window.
        AuctionLineupCardWindow.DlgtOnClose = CloseCardWindow;
        return;
    }

    /// <summary>
    /// ウィンドウを閉じる.
    /// </summary>
    private void CloseCardWindow()
    {
        instanceCardWindow = null;
        return;
    }

    private void TapSubItemButton()
    {
        // Keeps the scroll position between 0 and 1 after a sub-item button is pressed.
        m_List.ScrollPosition = Mathf.Clamp01(m_List.ScrollPosition);
    }
}

/// <summary>
/// Holds the shared prefabs that every AuctionLineupCardScript receives in its Init call.
/// </summary>
public class AuctionCardPrefabs
{
    public GameObject m_MonsterCardPrefab;
    public GameObject m_PrefabBid;
    public GameObject m_PrefabSellBefore;
    public GameObject m_PrefabSellAfter;
    public GameObject m_PrefabSellAfterBid;
    public GameObject m_PrefabUnitSetPlane;

    /// <summary>
    /// Each prefab loads only while its field is null, so repeated calls keep the already loaded or
    /// assigned objects.
    /// </summary>
    public void Init()
    {
        if (m_MonsterCardPrefab == null) { m_MonsterCardPrefab = (GameObject)ResourceManager.Load("SIM/CardMini/Prefabs/MonsterCardMiniPrefab"); }
        if (m_PrefabBid == null) { m_PrefabBid = (GameObject)ResourceManager.Load("SIM/Auction/Prefabs/BidInfoBid"); }
        if (m_PrefabSellBefore == null) { m_PrefabSellBefore = (GameObject)ResourceManager.Load("SIM/Auction/Prefabs/BidInfoSellBefore"); }
        if (m_PrefabSellAfter == null) { m_PrefabSellAfter = (GameObject)ResourceManager.Load("SIM/Auction/Prefabs/BidInfoSellAfter"); }
        if (m_PrefabSellAfterBid == null) { m_PrefabSellAfterBid = (GameObject)ResourceManager.Load("SIM/Auction/Prefabs/BidInfoSellAfterBid"); }
        if (m_PrefabUnitSetPlane == null) { m_PrefabUnitSetPlane = (GameObject)ResourceManager.Load("SIM/Auction/Prefabs/UnitSetPlane"); }
    }
}
