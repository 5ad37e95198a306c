/*
 * Shows a pack's card lineup as paged scroll lists, split into two panels by monster size. Init
 * puts every entry into the S or L card list, counts the obtained ones for the tab labels, then
 * opens the S panel. Each panel, sort or filter change runs TapSortFilter. It sends the active
 * panel's cards through ApplyFilterSort, which filters by race, sorts, cuts the result into pages
 * with SetUpPage and has SetPage build page 0. m_CurrentPage and m_TotalPage are shared by both
 * panels and describe the panel built last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopCollectionCardAppScript : MonoBehaviour
{
	public UIScrollList ListSSize;
	public UIScrollList ListLSize;
	public DropDownListScript SpeciesScript;
	public DropDownListScript SortScript;
	public SpriteText m_TextTabS;
	public SpriteText m_TextTabL;
	public SpriteText m_NumCards;
	/// <summary>
	/// Counts of obtained cards for each size, shown on the tab labels; only SetupCard changes
	/// them, and only by adding.
	/// </summary>
	protected int m_NumFoundS = 0;
	protected int m_NumFoundL = 0;
	protected SIM_ShopPackGachaList m_NetData = null;
	/// <summary>
	/// The open card detail window; while it is non-null, TapCard will not open another.
	/// </summary>
	protected GameObject m_InstanceCardWindow = null;

	/// <summary>
	/// Unfiltered cards of each size as received; filtering builds new lists and leaves these
	/// untouched.
	/// </summary>
	protected List<SIM_ShopPackGachaList.SIM_GachaListMonster> CardsS = new List<SIM_ShopPackGachaList.SIM_GachaListMonster>();
	protected List<SIM_ShopPackGachaList.SIM_GachaListMonster> CardsL = new List<SIM_ShopPackGachaList.SIM_GachaListMonster>();
	/// <summary>
	/// Pages built from the filtered, sorted cards; each ApplyFilterSort clears and rebuilds them.
	/// </summary>
	protected List<ShopCollectionPage> PagesS = new List<ShopCollectionPage>();
	protected List<ShopCollectionPage> PagesL = new List<ShopCollectionPage>();
	protected ShopCollectionCardAppScript.CurrentPanelType m_CurrentPanel;
	/// <summary>
	/// Zero-based index into the active panel's page list; m_TotalPage is that list's count.
	/// </summary>
	protected int m_CurrentPage;
	protected int m_TotalPage;
	public SpriteText m_TextPage;

	protected enum CurrentPanelType
	{
		PANEL_S,
		PANEL_L
	}

	/// <summary>
	/// The sort dropdown's index is cast straight to this type after TapSortFilter clamps it to
	/// 0–2, so TypeMax is never chosen.
	/// </summary>
	protected enum SortType
	{
		Rarity,
		Species,
		Name,
		TypeMax
	}

	/// <summary>
	/// The species dropdown's index is cast straight to this type after clamping to 0–9, so TypeMax
	/// never reaches IsFilterType, and All (index 0) falls to its default branch.
	/// </summary>
	private enum FilterType
	{
		All,
		Insect,
		Beast,
		DemiHuman,
		Undead,
		Spirit,
		Cryptid,
		Giant,
		Deamon,
		Dragon,
		TypeMax
	}

	private static float CardHeight;
	private static float CardOffset;

	/// <summary>
	/// CardOffset is the vertical step between the three cards stacked in one list row: 144 + 1 =
	/// 145 units.
	/// </summary>
	static ShopCollectionCardAppScript()
	{
		ShopCollectionCardAppScript.CardHeight = 144f;
		ShopCollectionCardAppScript.CardOffset = ShopCollectionCardAppScript.CardHeight + 1f;
	}

	/// <summary>
	/// Size 0 goes to the S list and any other size to the L list; every entry is kept, but only
	/// those with obtained != 0 add to the found counts.
	/// </summary>
	private void SetupCard(SIM_ShopPackGachaList.SIM_GachaListMonster mns)
	{
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(mns.monster.m_id);
		if (monster.size == 0)
		{
			if (mns.obtained != 0)
			{
				this.m_NumFoundS++;
			}
			this.CardsS.Add(mns);
		}
		else
		{
			if (mns.obtained != 0)
			{
				this.m_NumFoundL++;
			}
			this.CardsL.Add(mns);
		}
	}

	/// <summary>
	/// Fills the card lists and hooks both dropdowns to TapSortFilter, so it has to run before any
	/// tab or page handler. It ends by opening the S panel, which builds that panel's first page.
	/// </summary>
	public void Init(SIM_ShopPackGachaList data)
	{
		this.m_NetData = data;
		for (int i = 0; i < data.monsters.Length; i++)
		{
			this.SetupCard(data.monsters[i]);
		}
		// Both tab labels come from localized strings whose [VALUE_01] placeholder is replaced
		// with the found count; the total label shows S plus L found.
		string text = MLTable.GetString(835);
		text = text.Replace("[VALUE_01]", this.m_NumFoundL.ToString());
		this.m_TextTabL.Text = text;
		string text2 = MLTable.GetString(836);
		text2 = text2.Replace("[VALUE_01]", this.m_NumFoundS.ToString());
		this.m_TextTabS.Text = text2;
		this.m_NumCards.Text = (this.m_NumFoundS + this.m_NumFoundL).ToString();
		this.SpeciesScript.ItemTapped = new DropDownListScript.DItemTapped(this.TapSortFilter);
		this.SortScript.ItemTapped = new DropDownListScript.DItemTapped(this.TapSortFilter);
		this.TapS();
	}

	private void UnClipList(UIScrollList list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			list.GetItem(i).Unclip();
		}
	}

	/// <summary>
	/// Cuts the sorted cards into consecutive pages of pageitemCount and appends them to Pages;
	/// e.g. 20 cards at 9 per page give pages of 9, 9 and 2. With no cards, no page is added, so
	/// m_TotalPage becomes 0.
	/// </summary>
	private void SetUpPage(int pageitemCount, List<ShopCollectionPage> Pages, List<SIM_ShopPackGachaList.SIM_GachaListMonster> sortedItems)
	{
		ShopCollectionPage shopCollectionPage = new ShopCollectionPage();
		for (int i = 0; i < sortedItems.Count; i++)
		{
			shopCollectionPage.m_CardList.Add(sortedItems[i]);
			if (shopCollectionPage.m_CardList.Count >= pageitemCount)
			{
				Pages.Add(shopCollectionPage);
				shopCollectionPage = new ShopCollectionPage();
			}
		}
		// The last partial page is added only if it holds cards, so an exact multiple leaves no
		// empty trailing page.
		if (shopCollectionPage != null && shopCollectionPage.m_CardList.Count > 0)
		{
			Pages.Add(shopCollectionPage);
			shopCollectionPage = null;
		}
	}

	/// <summary>
	/// A bare container object that the scroll list takes as one row.
	/// </summary>
	private static GameObject instantiateListItemContainer()
	{
		GameObject result = new GameObject("List Item Container");
		result.AddComponent<UIListItemContainer>();
		return result;
	}

	/// <summary>
	/// Rebuilds the list with the given page's cards, three per row container. The list is cleared
	/// and unused assets are unloaded before the next load, so the previous page's card objects can
	/// be released first.
	/// </summary>
	private void SetPage(UIScrollList list, List<ShopCollectionPage> Pages, int page)
	{
		list.ClearList(true);
		AppGlobal.UnloadUnusedAssets();
		GC.Collect();
		this.m_CurrentPage = page;
		// Shown as the one-based page over the total; an empty result shows "1/1" instead of
		// "1/0".
		this.m_TextPage.Text = string.Format("{0}/{1}", this.m_CurrentPage + 1, (this.m_TotalPage != 0) ? this.m_TotalPage : 1);
		// With no pages there is nothing to index, so only the label is updated.
		if (this.m_TotalPage <= 0)
		{
			return;
		}
		List<SIM_ShopPackGachaList.SIM_GachaListMonster> cardList = Pages[this.m_CurrentPage].m_CardList;
		int num = 0;
		UnityEngine.Object @object = ResourceManager.Load("SIM/Shop/Prefabs/ShopPackLineupCard");
		if (@object == null)
		{
			return;
		}
		GameObject gameObject = null;
		for (int i = 0; i < cardList.Count; i++)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate(@object) as GameObject;
			if (gameObject2 == null)
			{
				return;
			}
			ShopPackLineupCardScript component = gameObject2.GetComponent<ShopPackLineupCardScript>();
			if (component == null)
			{
				return;
			}
			component.Init(cardList[i], new ShopPackLineupCardScript.Callback(this.TapCard));
			// num is the card's slot in the current row. Slot 0 starts a new container at +145,
			// slot 1 sits at 0, and slot 2 sits at -145 and hands the full container to the list.
			// E.g. 7 cards give rows of 3, 3 and 1.
			switch (num)
			{
			case 0:
				gameObject = ShopCollectionCardAppScript.instantiateListItemContainer();
				component.transform.position = new Vector3(0f, ShopCollectionCardAppScript.CardOffset, 0f);
				component.transform.parent = gameObject.transform;
				num++;
				break;
			case 1:
				component.transform.position = new Vector3(0f, 0f, 0f);
				component.transform.parent = gameObject.transform;
				num++;
				break;
			case 2:
				component.transform.position = new Vector3(0f, -ShopCollectionCardAppScript.CardOffset, 0f);
				component.transform.parent = gameObject.transform;
				list.AddItem(gameObject);
				num = 0;
				break;
			}
		}
		// A row left with one or two cards was never added inside the switch, so it is added here.
		if (num != 0)
		{
			list.AddItem(gameObject);
		}
	}

	/// <summary>
	/// Reads both dropdown selections, clamps them into the enum ranges and rebuilds the active
	/// panel from its full card list, so any panel, sort or filter change goes back to page 0.
	/// </summary>
	private void TapSortFilter()
	{
		int num = this.SortScript.SelectedItem.Index;
		num = Math.Min(num, 2);
		num = Math.Max(num, 0);
		ShopCollectionCardAppScript.SortType type = (ShopCollectionCardAppScript.SortType)num;
		int num2 = this.SpeciesScript.SelectedItem.Index;
		num2 = Math.Min(num2, 9);
		num2 = Math.Max(num2, 0);
		ShopCollectionCardAppScript.FilterType type2 = (ShopCollectionCardAppScript.FilterType)num2;
		if (this.m_CurrentPanel == ShopCollectionCardAppScript.CurrentPanelType.PANEL_S)
		{
			this.ApplyFilterSort(this.ListSSize, ShopCollectionPage.PAGE_NUM_S, this.PagesS, this.CardsS, type2, type);
		}
		else
		{
			this.ApplyFilterSort(this.ListLSize, ShopCollectionPage.PAGE_NUM_L, this.PagesL, this.CardsL, type2, type);
		}
	}

	/// <summary>
	/// Maps each species filter to a monster race value, Insect 0 through Dragon 8; All, or any
	/// other value, passes every card.
	/// </summary>
	private bool IsFilterType(SIM_ShopPackGachaList.SIM_GachaListMonster mns, ShopCollectionCardAppScript.FilterType filter)
	{
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(mns.monster.m_id);
		switch (filter)
		{
		case ShopCollectionCardAppScript.FilterType.Insect:
			if (monster.race == 0)
			{
				return true;
			}
			break;
		case ShopCollectionCardAppScript.FilterType.Beast:
			if (monster.race == 1)
			{
				return true;
			}
			break;
		case ShopCollectionCardAppScript.FilterType.DemiHuman:
			if (monster.race == 2)
			{
				return true;
			}
			break;
		case ShopCollectionCardAppScript.FilterType.Undead:
			if (monster.race == 3)
			{
				return true;
			}
			break;
		case ShopCollectionCardAppScript.FilterType.Spirit:
			if (monster.race == 4)
			{
				return true;
			}
			break;
		case ShopCollectionCardAppScript.FilterType.Cryptid:
			if (monster.race == 5)
			{
				return true;
			}
			break;
		case ShopCollectionCardAppScript.FilterType.Giant:
			if (monster.race == 6)
			{
				return true;
			}
			break;
		case ShopCollectionCardAppScript.FilterType.Deamon:
			if (monster.race == 7)
			{
				return true;
			}
			break;
		case ShopCollectionCardAppScript.FilterType.Dragon:
			if (monster.race == 8)
			{
				return true;
			}
			break;
		default:
			return true;
		}
		return false;
	}

	/// <summary>
	/// Orders cards by race value, ascending.
	/// </summary>
	private int Sort_Species(SIM_ShopPackGachaList.SIM_GachaListMonster a, SIM_ShopPackGachaList.SIM_GachaListMonster b)
	{
		if (a == null || b == null)
		{
			return 1;
		}
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(a.monster.m_id);
		MonsterDataBase.Monster monster2 = AppGlobal.GetMonster(b.monster.m_id);
		return monster.race - monster2.race;
	}

	/// <summary>
	/// Orders cards by monster name using string CompareTo.
	/// </summary>
	private int Sort_Name(SIM_ShopPackGachaList.SIM_GachaListMonster a, SIM_ShopPackGachaList.SIM_GachaListMonster b)
	{
		if (a == null || b == null)
		{
			return 1;
		}
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(a.monster.m_id);
		MonsterDataBase.Monster monster2 = AppGlobal.GetMonster(b.monster.m_id);
		return monster.name.CompareTo(monster2.name);
	}

	/// <summary>
	/// The subtraction is reversed so higher rarity comes first: rarity 5 against 3 gives 3 - 5 =
	/// -2, so the 5 sorts ahead.
	/// </summary>
	private int Sort_Rarity(SIM_ShopPackGachaList.SIM_GachaListMonster a, SIM_ShopPackGachaList.SIM_GachaListMonster b)
	{
		if (a == null || b == null)
		{
			return 1;
		}
		MonsterDataBase.Monster monster = AppGlobal.GetMonster(a.monster.m_id);
		MonsterDataBase.Monster monster2 = AppGlobal.GetMonster(b.monster.m_id);
		return monster2.rarity - monster.rarity;
	}

	/// <summary>
	/// Filters ListItems into a new list, skipping nulls, then sorts it, rebuilds Pages, sets
	/// m_TotalPage and shows page 0. List.Sort is not stable, so cards with equal keys may come out
	/// in any order.
	/// </summary>
	private void ApplyFilterSort(UIScrollList Scrolllist, int numPageItem, List<ShopCollectionPage> Pages, List<SIM_ShopPackGachaList.SIM_GachaListMonster> ListItems, ShopCollectionCardAppScript.FilterType filter, ShopCollectionCardAppScript.SortType sort)
	{
		Scrolllist.ClearList(true);
		Pages.Clear();
		List<SIM_ShopPackGachaList.SIM_GachaListMonster> list = new List<SIM_ShopPackGachaList.SIM_GachaListMonster>();
		for (int i = 0; i < ListItems.Count; i++)
		{
			SIM_ShopPackGachaList.SIM_GachaListMonster sIM_GachaListMonster = ListItems[i];
			if (sIM_GachaListMonster != null)
			{
				if (this.IsFilterType(sIM_GachaListMonster, filter))
				{
					list.Add(sIM_GachaListMonster);
				}
			}
		}
		List<SIM_ShopPackGachaList.SIM_GachaListMonster> list2 = new List<SIM_ShopPackGachaList.SIM_GachaListMonster>(list);
		switch (sort)
		{
		case ShopCollectionCardAppScript.SortType.Species:
			list2.Sort(new Comparison<SIM_ShopPackGachaList.SIM_GachaListMonster>(this.Sort_Species));
			break;
		case ShopCollectionCardAppScript.SortType.Name:
			list2.Sort(new Comparison<SIM_ShopPackGachaList.SIM_GachaListMonster>(this.Sort_Name));
			break;
		default:
			list2.Sort(new Comparison<SIM_ShopPackGachaList.SIM_GachaListMonster>(this.Sort_Rarity));
			break;
		}
		this.SetUpPage(numPageItem, Pages, list2);
		this.m_TotalPage = Pages.Count;
		this.SetPage(Scrolllist, Pages, 0);
	}

	/// <summary>
	/// Clears the other panel's list so only the chosen size shows cards, then rebuilds this panel.
	/// </summary>
	private void TapS()
	{
		this.m_CurrentPanel = ShopCollectionCardAppScript.CurrentPanelType.PANEL_S;
		this.ListLSize.ClearList(true);
		this.TapSortFilter();
	}

	private void TapL()
	{
		this.m_CurrentPanel = ShopCollectionCardAppScript.CurrentPanelType.PANEL_L;
		this.ListSSize.ClearList(true);
		this.TapSortFilter();
	}

	/// <summary>
	/// Opens a detail window for the tapped card and places it 1 unit below this object's local z;
	/// further taps are ignored while the window is open.
	/// </summary>
	private void TapCard(ShopPackLineupCardScript card)
	{
		if (this.m_InstanceCardWindow != null)
		{
			return;
		}
		this.m_InstanceCardWindow = (UnityEngine.Object.Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/ShopPackLineupCardWindow")) as GameObject);
		if (this.m_InstanceCardWindow == null)
		{
			return;
		}
		SceneManager.AppendSceneRoot(this.m_InstanceCardWindow);
		Vector3 position = this.m_InstanceCardWindow.transform.position;
		position.z = base.transform.localPosition.z - 1f;
		this.m_InstanceCardWindow.transform.localPosition = position;
		ShopPackLineupCardWindowScript component = this.m_InstanceCardWindow.GetComponent<ShopPackLineupCardWindowScript>();
		if (component == null)
		{
			return;
		}
		// The window reports its closing through this callback, which clears m_InstanceCardWindow
		// so another window can open.
		component.DlgtOnClose = new ShopPackLineupCardWindowScript.Callback(this.CloseCardWindow);
		component.SetInitData(card.m_MonsterData);
	}

	private void CloseCardWindow()
	{
		this.m_InstanceCardWindow = null;
	}

	/// <summary>
	/// A request for the page already shown is ignored, so First, Previous, Next and Last at a
	/// boundary do nothing.
	/// </summary>
	private void SetPage(int page)
	{
		if (page == this.m_CurrentPage)
		{
			return;
		}
		if (this.m_CurrentPanel == ShopCollectionCardAppScript.CurrentPanelType.PANEL_S)
		{
			this.SetPage(this.ListSSize, this.PagesS, page);
		}
		else
		{
			this.SetPage(this.ListLSize, this.PagesL, page);
		}
	}

	/// <summary>
	/// Clamped to the last page; e.g. on index 2 of 3 pages the target stays 2 and SetPage returns
	/// early.
	/// </summary>
	private void TapNext()
	{
		int page = Math.Min(this.m_CurrentPage + 1, this.m_TotalPage - 1);
		this.SetPage(page);
	}

	private void TapBefore()
	{
		int page = Math.Max(this.m_CurrentPage - 1, 0);
		this.SetPage(page);
	}

	private void TapFirst()
	{
		this.SetPage(0);
	}

	private void TapLast()
	{
		this.SetPage(this.m_TotalPage - 1);
	}
}
