/*
 * Lays out card buttons into scroll-list rows and splits a card list into pages. Pagination counts
 * slots the same way the layout does: a card whose monster has size 1 takes two slots, every other
 * card takes one, and a two-slot card never straddles rows. Long lists use rows of 8 slots and
 * pages of 48 slots; short lists use rows of 4 and pages of 24. CalcPageInfo returns a page's
 * first list index and card count, the same form of start and count that the SetScrollList methods
 * take to place cards into UIListItemContainer rows, reusing cached buttons when the cache returns
 * one.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using UnitEditCommonDefine;

public class UnitEditCardsFile {

    /// <summary>
    /// Long layout: eight 108-unit slots per row, the first centred at -486 + 108 = -378 and the
    /// last at 378, so the row is centred on zero.
    /// </summary>
    public static void SetScrollListLong(
        UIScrollList commanderScrollList, UIScrollList monsterScrollList,
        List<CardData> commanderCardList, List<CardData> monsterCardList,
        Func<GameObject, CardData, GameObject> getCacheCardButtonFunc, Func<GameObject, CardData, GameObject> instantiateCardButtonFunc, Action<GameObject> setCardOptionAction,
        int commanderCardStart, int commanderCardNum, int monsterCardStart, int monsterCardNum)
    {
        setScrollList(
            commanderScrollList, monsterScrollList,
            commanderCardList, monsterCardList,
            getCacheCardButtonFunc, instantiateCardButtonFunc, setCardOptionAction,
            -486.0f, 8,
            commanderCardStart, commanderCardNum, monsterCardStart, monsterCardNum
        );
    }

    /// <summary>
    /// Short layout: four slots per row, centred from -162 to 162.
    /// </summary>
    public static void SetScrollListShort(
        UIScrollList commanderScrollList, UIScrollList monsterScrollList,
        List<CardData> commanderCardList, List<CardData> monsterCardList,
        Func<GameObject, CardData, GameObject> getCacheCardButtonFunc, Func<GameObject, CardData, GameObject> instantiateCardButtonFunc, Action<GameObject> setCardOptionAction,
        int commanderCardStart, int commanderCardNum, int monsterCardStart, int monsterCardNum)
    {
        setScrollList(
            commanderScrollList, monsterScrollList,
            commanderCardList, monsterCardList,
            getCacheCardButtonFunc, instantiateCardButtonFunc, setCardOptionAction,
            -270.0f, 4,
            commanderCardStart, commanderCardNum, monsterCardStart, monsterCardNum
        );
    }

    private static void setScrollList(
        UIScrollList commanderScrollList, UIScrollList monsterScrollList,
        List<CardData> commanderCardList, List<CardData> monsterCardList,
        Func<GameObject, CardData, GameObject> getCacheCardButtonFunc, Func<GameObject, CardData, GameObject> instantiateCardButtonFunc, Action<GameObject> setCardOptionAction,
        float leftPosition, int widthCardNum,
        int commanderCardStart, int commanderCardNum, int monsterCardStart, int monsterCardNum)
    {
        // Commander and monster lists get the same geometry but separate prefabs, starts and
        // counts.
        setScrollList(commanderScrollList, commanderCardList, UnitEditApplicationScript.CommanderCardPrefab, getCacheCardButtonFunc, instantiateCardButtonFunc, setCardOptionAction, leftPosition, widthCardNum, commanderCardStart, commanderCardNum);
        setScrollList(monsterScrollList, monsterCardList, UnitEditApplicationScript.MonsterCardPrefab, getCacheCardButtonFunc, instantiateCardButtonFunc, setCardOptionAction, leftPosition, widthCardNum, monsterCardStart, monsterCardNum);
    }

    public static void SetScrollListMonsterLong(
        UIScrollList monsterScrollList,
        List<CardData> monsterCardList,
        Func<GameObject, CardData, GameObject> getCacheCardButtonFunc, Func<GameObject, CardData, GameObject> instantiateCardButtonFunc, Action<GameObject> setCardOptionAction,
        int monsterCardStart, int monsterCardNum)
    {
        setScrollListMonster(
            monsterScrollList,
            monsterCardList,
            getCacheCardButtonFunc, instantiateCardButtonFunc, setCardOptionAction,
            -486.0f, 8,
            monsterCardStart, monsterCardNum
        );
    }

    public static void SetScrollListMonsterShort(
        UIScrollList monsterScrollList,
        List<CardData> monsterCardList,
        Func<GameObject, CardData, GameObject> getCacheCardButtonFunc, Func<GameObject, CardData, GameObject> instantiateCardButtonFunc, Action<GameObject> setCardOptionAction,
        int monsterCardStart, int monsterCardNum)
    {
        setScrollListMonster(
            monsterScrollList,
            monsterCardList,
            getCacheCardButtonFunc, instantiateCardButtonFunc, setCardOptionAction,
            -270.0f, 4,
            monsterCardStart, monsterCardNum
        );
    }

    private static void setScrollListMonster(
        UIScrollList monsterScrollList,
        List<CardData> monsterCardList,
        Func<GameObject, CardData, GameObject> getCacheCardButtonFunc, Func<GameObject, CardData, GameObject> instantiateCardButtonFunc, Action<GameObject> setCardOptionAction,
        float leftPosition, int widthCardNum, 
        int monsterCardStart, int monsterCardNum)
    {
        setScrollList(monsterScrollList, monsterCardList, UnitEditApplicationScript.MonsterCardPrefab, getCacheCardButtonFunc, instantiateCardButtonFunc, setCardOptionAction, leftPosition, widthCardNum, monsterCardStart, monsterCardNum);
    }

    public static void SetScrollListCommanderLong(
        UIScrollList commanderScrollList,
        List<CardData> commanderCardList,
        Func<GameObject, CardData, GameObject> getCacheCardButtonFunc, Func<GameObject, CardData, GameObject> instantiateCardButtonFunc, Action<GameObject> setCardOptionAction,
        int commanderCardStart, int commanderCardNum)
    {
        setScrollListCommander(
            commanderScrollList,
            commanderCardList,
            getCacheCardButtonFunc, instantiateCardButtonFunc, setCardOptionAction,
            -486.0f, 8,
            commanderCardStart, commanderCardNum
        );
    }

    public static void SetScrollListCommanderShort(
        UIScrollList commanderScrollList,
        List<CardData> commanderCardList,
        Func<GameObject, CardData, GameObject> getCacheCardButtonFunc, Func<GameObject, CardData, GameObject> instantiateCardButtonFunc, Action<GameObject> setCardOptionAction,
        int commanderCardStart, int commanderCardNum)
    {
        setScrollListCommander(
            commanderScrollList,
            commanderCardList,
            getCacheCardButtonFunc, instantiateCardButtonFunc, setCardOptionAction,
            -270.0f, 4,
            commanderCardStart, commanderCardNum
        );
    }

    private static void setScrollListCommander(
        UIScrollList commanderScrollList,
        List<CardData> commanderCardList,
        Func<GameObject, CardData, GameObject> getCacheCardButtonFunc, Func<GameObject, CardData, GameObject> instantiateCardButtonFunc, Action<GameObject> setCardOptionAction,
        float leftPosition, int widthCardNum,
        int commanderCardStart, int commanderCardNum)
    {
        setScrollList(commanderScrollList, commanderCardList, UnitEditApplicationScript.CommanderCardPrefab, getCacheCardButtonFunc, instantiateCardButtonFunc, setCardOptionAction, leftPosition, widthCardNum, commanderCardStart, commanderCardNum);
    }

    private static void setScrollList(
        UIScrollList scrollList, List<CardData> cardList, GameObject cardPrefab,
        Func<GameObject, CardData, GameObject> getCacheCardButtonFunc, Func<GameObject, CardData, GameObject> instantiateCardButtonFunc, Action<GameObject> setCardOptionAction,
        float leftPosition, int widthCardNum, int cardStart, int cardNum)
    {
        int containerChildNum = 0;
        GameObject itemContainer = null;
        // cardLimit is the smaller of cardStart + cardNum and the list size, so a start at or past
        // the end adds no cards and no rows.
        for (int i = cardStart, cardLimit = (cardStart + cardNum < cardList.Count) ? cardStart + cardNum : cardList.Count; i < cardLimit; i++) {
            CardData data = cardList[i];
            // The cache callback may return an existing button for the card; if it returns null, a
            // new one is made from the prefab.
            GameObject cardObj = getCacheCardButtonFunc(cardPrefab, cardList[i]);
            if (cardObj == null) {
                cardObj = instantiateCardButtonFunc(cardPrefab, cardList[i]);
            }
            else {
                // A reused button is detached and reset first so it does not stay under its old
                // container.
                cardObj.transform.parent = null;
                cardObj.transform.position = Vector3.zero;
            }

            if (setCardOptionAction != null) {
                setCardOptionAction(cardObj);
            }

            // A zero count means the previous row was already added or this is the first card, so
            // a new container is started.
            if (containerChildNum == 0) {
                itemContainer = instantiateListItemContainer();
            }

            bool isDoubleWidthMonster = false;
            if (data.MonsterData != null) {
                MonsterDataBase.Monster monster = AppGlobal.GetMonster(data.MonsterData.GetMonsterId());
                // Monster size 1 marks a card as two slots wide; cards without monster data take
                // one slot.
                isDoubleWidthMonster = monster.size == 1 ? true : false;
            }

            if (isDoubleWidthMonster) {
                containerChildNum += 2;
                // When the pair would overflow the row, the current row is added and the pair
                // starts the next row in slots 1 and 2. Example with 8 slots: after seven one-slot
                // cards the count becomes 9, so the row of seven is closed and the count is reset
                // to 2.
                if (containerChildNum > widthCardNum) {
                    scrollList.AddItem(itemContainer);
                    resetClippingRect(itemContainer);
                    itemContainer = instantiateListItemContainer();
                    containerChildNum = 2;
                }
                // A two-slot card is centred between its slots: with count 2 and left -486, x =
                // -486 + 108 + 54 = -324, halfway between the slot centres -378 and -270.
                cardObj.transform.position = new Vector3(leftPosition + (containerChildNum - 1) * 108.0f + (108.0f / 2.0f), 0.0f, 0.0f);
            }
            else {
                containerChildNum++;
                // Slot n is centred at leftPosition + n × 108; in the long layout the first slot
                // is at -378.
                cardObj.transform.position = new Vector3(leftPosition + containerChildNum * 108.0f, 0.0f, 0.0f);
            }

            cardObj.transform.parent = itemContainer.transform;

            // A full row is added to the list at once and the count is reset.
            if (containerChildNum >= widthCardNum) {
                scrollList.AddItem(itemContainer);
                resetClippingRect(itemContainer);
                containerChildNum = 0;
            }
        }

        // Adds the last, partly filled row.
        if (containerChildNum != 0) {
            scrollList.AddItem(itemContainer);
            resetClippingRect(itemContainer);
        }
    }

    private static GameObject instantiateListItemContainer() {
        GameObject itemContainer = new GameObject("List Item Container");
        itemContainer.AddComponent<UIListItemContainer>();
        return itemContainer;
    }

    /// <summary>
    /// Assigns the clipping rectangle to itself so that its setter runs again after the cards have
    /// been parented to the container.
    /// </summary>
    private static void resetClippingRect(GameObject gameObject) {
        UIListItemContainer itemContainer = gameObject.GetComponent<UIListItemContainer>();
        itemContainer.ClippingRect = itemContainer.ClippingRect;
    }

    /// <summary>
    /// One page: Start is the card-list index of its first card, and Num is how many cards it
    /// holds.
    /// </summary>
    private class PageInfo {
        public PageInfo(int start, int num) {
            Start = start;
            Num = num;
        }

        public int Start { get; private set; }
        public int Num { get; private set; }
    }

    /// <summary>
    /// Moves the page by addition with wrap-around, then returns the page count, the page's first
    /// list index and its card count through the ref parameters. Example: with 3 pages, pageIndex 2
    /// plus addition 1 becomes 0, and pageIndex 0 plus addition -1 becomes 2.
    /// </summary>
    public static void CalcPageInfo(ref int pageNum, ref int pageIndex, ref int listIndex, ref int cardNum, List<CardData> cardList, int addition, bool shortList) {
        List<PageInfo> pageInfoList = calcPageInfo(cardList, shortList);
        if (pageInfoList.Count > 0) {
            pageNum = pageInfoList.Count;
            pageIndex += addition;
            if (pageIndex < 0) {
                pageIndex = pageNum - 1;
            }
            else if (pageIndex >= pageNum) {
                pageIndex = 0;
            }
            PageInfo pageInfo = pageInfoList[pageIndex];
            listIndex = pageInfo.Start;
            cardNum = pageInfo.Num;
        }
        else {
            // An empty list is reported as one empty page.
            pageNum = 1;
            pageIndex = 0;
            listIndex = 0;
            cardNum = 0;
        }
    }

    /// <summary>
    /// Picks the page that holds the card with the given id. Equality uses UnitEditUniqId's ==
    /// operator, which compares u_id when it is positive and otherwise present_id.
    /// </summary>
    public static void CalcPageInfo(ref int pageNum, ref int pageIndex, ref int listIndex, ref int cardNum, List<CardData> cardList, UnitEditUniqId uniqId, bool shortList) {
        List<PageInfo> pageInfoList = calcPageInfo(cardList, shortList);
        if (pageInfoList.Count > 0) {
            pageNum = pageInfoList.Count;
            int card_index = cardList.FindIndex(delegate(CardData cardItem) { return (cardItem.GetUniqId() == uniqId); });
            // A page holds card_index when Start <= card_index < Start + Num. If the card is not
            // in the list, card_index is -1, no page matches, and the last page is chosen below.
            pageIndex = pageInfoList.FindIndex(delegate(PageInfo pageInfoItem) { return pageInfoItem.Start <= card_index && card_index < pageInfoItem.Start + pageInfoItem.Num; });
            if (pageIndex < 0) {
                pageIndex = pageNum - 1;
            }
            else if (pageIndex >= pageNum) {
                pageIndex = 0;
            }
            PageInfo pageInfo = pageInfoList[pageIndex];
            listIndex = pageInfo.Start;
            cardNum = pageInfo.Num;
        }
        else {
            pageNum = 1;
            pageIndex = 0;
            listIndex = 0;
            cardNum = 0;
        }
    }

    /// <summary>
    /// Builds pages by asking how many cards fit from count onward, repeating until none fit, which
    /// happens once count reaches the end of the list. Each page starts where the previous one
    /// ended.
    /// </summary>
    private static List<PageInfo> calcPageInfo(List<CardData> cardList, bool shortList) {
        List<PageInfo> pageInfoList = new List<PageInfo>();
        int count = 0;
        if (shortList) {
            for (; ; ) {
                int num = calcCardNumOfCardListShort(cardList, count);
                if (num <= 0) {
                    break;
                }
                pageInfoList.Add(new PageInfo(count, num));
                count += num;
            }
        }
        else {
            for (; ; ) {
                int num = calcCardNumOfCardListLong(cardList, count);
                if (num <= 0) {
                    break;
                }
                pageInfoList.Add(new PageInfo(count, num));
                count += num;
            }
        }
        return pageInfoList;
    }

    private static int calcCardNumOfCardListLong(List<CardData> cardList, int cardStart) {
        // 48 slots make six rows of 8.
        return calcCardNumOfCardList(cardList, cardStart, 48, 8);
    }

    private static int calcCardNumOfCardListShort(List<CardData> cardList, int cardStart) {
        // 24 slots make six rows of 4.
        return calcCardNumOfCardList(cardList, cardStart, 24, 4);
    }

    /// <summary>
    /// Returns how many cards from cardStart fit into cardMax slots in rows widthCardNum wide,
    /// counting slots the way setScrollList places them.
    /// </summary>
    private static int calcCardNumOfCardList(List<CardData> cardList, int cardStart, int cardMax, int widthCardNum) {
        int num = 0;
        int count = 0;
        int i = cardStart;
        int cardLimit = cardList.Count;
        for (; i < cardLimit; i++) {
            CardData data = cardList[i];

            bool isDoubleWidthMonster = false;
            if (data.MonsterData != null) {
                MonsterDataBase.Monster monster = AppGlobal.GetMonster(data.MonsterData.GetMonsterId());
                isDoubleWidthMonster = monster.size == 1 ? true : false;
            }

            if (isDoubleWidthMonster) {
                // A two-slot card that arrives when only the last slot of a row is free leaves
                // that slot empty, so it uses 3. Example with width 8: a count of 7 becomes 10.
                if (count % widthCardNum == widthCardNum - 1) {
                    count += 3;
                }
                else {
                    count += 2;
                }

                // A two-slot card that would go past cardMax ends the page without being counted,
                // so it starts the next page.
                if (count <= cardMax) {
                    num++;
                }
                else {
                    break;
                }
            }
            else {
                count += 1;
                num++;
            }

            // Stops once the page is full.
            if (count >= cardMax) {
                break;
            }
        }
        return num;
    }
}
