/*
 * Shows the card file in full screen as two paged scroll lists, one for commanders and one for
 * monsters, both built from one prefab. Setup and the page buttons rebuild both lists in the same
 * order. The cached cards go back to the scene root, fresh lists are instantiated and the pages
 * are recalculated. UnitEditCardsFile.SetScrollListLong then fills the lists through the
 * base-class cache, the scroll positions are restored and leftover cached cards are hidden. Update
 * points the arrow control and page counter at whichever list is shown, every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitEditLayoutViewCCScript : UnitEditLayoutBase
{
	public Transform m_CommanderScrollListTransform;

	public Transform m_MonsterScrollListTransform;

	public UIPanelTab m_CommanderPanelTab;

	public UIPanelTab m_MonsterPanelTab;

	public SpriteText m_PageText;

	public UnitEditScrollListArrowScript m_ScrollListArrowScript;

	private UIScrollList m_CommanderScrollList;

	private UIScrollList m_MonsterScrollList;

	private UnityEngine.Object m_ScrollListResource;
	
	/// <summary>
	/// Page state for the commander list, updated in place by UnitEditCardsFile.CalcPageInfo and
	/// passed on to SetScrollListLong. PageIndex is zero-based, as the one added in Update shows.
	/// </summary>
	private int m_CommanderCardPageNum = 0;
	private int m_CommanderCardPageIndex = 0;
	private int m_CommanderCardListIndex = 0;
	private int m_CommanderCardDispNum;
	
	private int m_MonsterCardPageNum = 0;
	private int m_MonsterCardPageIndex = 0;
	private int m_MonsterCardListIndex = 0;
	private int m_MonsterCardDispNum;

	private void Awake ()
	{
		m_ScrollListResource = ResourceManager.Load ("SIM/UnitEdit/Prefabs/UnitEditScrollListLongPrefab");
	}

	// Virtual Function Override

	private void Update ()
	{
		// Relies on Setup having assigned the list, since it reads the commander list without a
		// check. When the commander list is inactive, the monster list is taken as the one shown.
		// The counter is one-based: page index 0 of 3 shows 1/3.
		if ((m_CommanderScrollList.gameObject.activeInHierarchy)) {
			m_ScrollListArrowScript.ScrollList = m_CommanderScrollList;
			m_PageText.Text = (m_CommanderCardPageIndex + 1) + "/" + m_CommanderCardPageNum;
			
		} else {
			m_ScrollListArrowScript.ScrollList = m_MonsterScrollList;
			m_PageText.Text = (m_MonsterCardPageIndex + 1) + "/" + m_MonsterCardPageNum;
		}
	}
	
	public override void Setup (UnitEditDataBaseScript dataBaseScript)
	{
		initCardsFile (dataBaseScript);
	}
	
	private void initCardsFile (UnitEditDataBaseScript dataBaseScript)
	{
		List<UnitEditCommonDefine.CardData> commanderCardDataList = dataBaseScript.GetCommanderList ();
		List<UnitEditCommonDefine.CardData> monsterCardDataList = dataBaseScript.GetMonsterList ();
		
		linkOffCardButton ();

		// Read before InitScrollList destroys the old lists; on the first Setup there is no list
		// yet, so 0 is used.
		float commanderScrollPosition = (m_CommanderScrollList != null) ? m_CommanderScrollList.ScrollPosition : 0f;
		float monsterScrollPosition = (m_MonsterScrollList != null) ? m_MonsterScrollList.ScrollPosition : 0f;

		// スクロールリスト初期化.
		m_CommanderScrollList = InitScrollList (m_CommanderScrollListTransform, m_ScrollListResource);
		m_MonsterScrollList = InitScrollList (m_MonsterScrollListTransform, m_ScrollListResource);
		
		// ページ情報計算.
		UnitEditCardsFile.CalcPageInfo (ref m_CommanderCardPageNum, ref m_CommanderCardPageIndex, ref m_CommanderCardListIndex, ref m_CommanderCardDispNum, commanderCardDataList, 0, false);
		UnitEditCardsFile.CalcPageInfo (ref m_MonsterCardPageNum, ref m_MonsterCardPageIndex, ref m_MonsterCardListIndex, ref m_MonsterCardDispNum, monsterCardDataList, 0, false);
		
		// カードファイル設定.
		UnitEditCardsFile.SetScrollListLong (m_CommanderScrollList, m_MonsterScrollList, commanderCardDataList, monsterCardDataList, GetCacheCardButtonOfCardsFileFullScreen, InstantiateCardButtonOfCardsFileFullScreen, SetCardOption, m_CommanderCardListIndex, m_CommanderCardDispNum, m_MonsterCardListIndex, m_MonsterCardDispNum);

		// スクロール位置復帰.
		m_CommanderScrollList.ScrollPosition = commanderScrollPosition;
		m_MonsterScrollList.ScrollPosition = monsterScrollPosition;

		deactiveOffCardButton ();
		
		// The localized strings carry [VALUE_01] and, for monsters, [VALUE_02] placeholders. They
		// are filled with the card count and the monster maximum.
		m_CommanderPanelTab.Text = MLTable.GetString(3089).Replace("[VALUE_01]", commanderCardDataList.Count.ToString());
		m_MonsterPanelTab.Text = MLTable.GetString(3090).Replace("[VALUE_01]", monsterCardDataList.Count.ToString()).Replace("[VALUE_02]", dataBaseScript.GetMonsterMax().ToString());
	}
	
	/// <summary>
	/// The per-card step handed to SetScrollListLong. It sets the level-up mark and state and
	/// empties the card's three drag-drop delegate lists. It then moves the card and all its
	/// children to the Yuka layer.
	/// </summary>
	private void SetCardOption (GameObject cardGameObject)
	{
		UnitEditInstantiateCard.SetLevelUp (cardGameObject);
		UnitEditInstantiateCard.SetState (cardGameObject, true, true);
		
		UnitEditCardDragDropDelegateHolderScript script = cardGameObject.GetComponent<UnitEditCardDragDropDelegateHolderScript> ();
		script.cardsFileFuncSetList.Clear ();
		script.unitsFuncSetList.Clear ();
		script.targetCardFuncSetList.Clear ();

		int yukaLayer = LayerMask.NameToLayer ("Yuka");
		GameObjectUtility.SetLayerRecursively (cardGameObject.transform, yukaLayer);
	}

	// Script
	
	private void TapPrev ()
	{
		tapPage (-1);
	}
	
	private void TapNext ()
	{
		tapPage (+1);
	}
	
	/// <summary>
	/// Rebuilds both lists like initCardsFile, but moves only the list on screen, by -1 or +1; the
	/// other list keeps its page. Data comes from UnitEditApplicationScript.DataBase rather than
	/// the script given to Setup, and the panel tab texts are left unchanged.
	/// </summary>
	private void tapPage (int addition)
	{
		UnitEditDataBaseScript dataBaseScript = UnitEditApplicationScript.DataBase;
		List<UnitEditCommonDefine.CardData> commanderCardDataList = dataBaseScript.GetCommanderList ();
		List<UnitEditCommonDefine.CardData> monsterCardDataList = dataBaseScript.GetMonsterList ();
		
		linkOffCardButton ();

		// 自分のモンスターパネルがアクティブか?
		bool onMyMonster = m_CommanderScrollList.gameObject.activeInHierarchy;
		
		float commanderScrollPosition = (m_CommanderScrollList != null) ? m_CommanderScrollList.ScrollPosition : 0f;
		float monsterScrollPosition = (m_MonsterScrollList != null) ? m_MonsterScrollList.ScrollPosition : 0f;

		// スクロールリスト初期化.
		m_CommanderScrollList = InitScrollList (m_CommanderScrollListTransform, m_ScrollListResource);
		m_MonsterScrollList = InitScrollList (m_MonsterScrollListTransform, m_ScrollListResource);
		
		// ページ情報計算.
		if (onMyMonster) {
			UnitEditCardsFile.CalcPageInfo (ref m_CommanderCardPageNum, ref m_CommanderCardPageIndex, ref m_CommanderCardListIndex, ref m_CommanderCardDispNum, commanderCardDataList, addition, false);
		} else {
			UnitEditCardsFile.CalcPageInfo (ref m_MonsterCardPageNum, ref m_MonsterCardPageIndex, ref m_MonsterCardListIndex, ref m_MonsterCardDispNum, monsterCardDataList, addition, false);
		}
		
		// カードファイル設定.
		UnitEditCardsFile.SetScrollListLong (m_CommanderScrollList, m_MonsterScrollList, commanderCardDataList, monsterCardDataList, GetCacheCardButtonOfCardsFileFullScreen, InstantiateCardButtonOfCardsFileFullScreen, SetCardOption, m_CommanderCardListIndex, m_CommanderCardDispNum, m_MonsterCardListIndex, m_MonsterCardDispNum);

		// スクロール位置復帰.
		m_CommanderScrollList.ScrollPosition = commanderScrollPosition;
		m_MonsterScrollList.ScrollPosition = monsterScrollPosition;
		
		deactiveOffCardButton ();
	}
}
