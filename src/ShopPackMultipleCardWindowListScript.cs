/*
 * Shows a pack's cards on pages made of two scroll-list rows, and lets the player page through
 * them and sell a card. SetInitData sorts cards by rarity, highest first, and gives each a page by
 * filling two rows of six space units; PlaceCards then shows page 0. m_CardSortInfo holds card
 * indices in display order, with -1 for sold cards. m_CardlistInfo holds each card's size, rarity
 * and page, and m_PageInfo maps visible list slots to positions in m_CardSortInfo. PlaceACard and
 * RemoveACard keep these and m_RowSpaceUsed in step. A tap runs one sell flow at a time; a
 * successful delete removes the card and pulls later cards forward.
 */
using System;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Shop;

[AddComponentMenu("")]
public class ShopPackMultipleCardWindowListScript : MonoBehaviour
{
	/// <summary>
	/// Per-card layout data, indexed like m_CardData: rarity_value feeds SortCards, space_needed is
	/// 2 or 1 units, and page_no is the page the card appears on.
	/// </summary>
	public struct CardlistInfo
	{
		public int rarity_value;
		public int page_no;
		public int space_needed;
	}

	/// <summary>
	/// A row holds six space units: up to three large cards, six small ones, or a mix such as two
	/// large and two small.
	/// </summary>
	private const int m_RowSpaceMax = 6;
	private const int m_SizeSpace_L = 2;
	private const int m_SizeSpace_S = 1;

	public UIScrollList m_ScrollList;
	public UIScrollList m_ScrollList2;
	public GameObject m_PreviousPage;
	public GameObject m_NextPage;
	/// <summary>
	/// For each of the two rows, the m_CardSortInfo position shown in each list slot, left to
	/// right; -1 marks an empty slot, and entries stay packed to the left. Six columns are enough
	/// because every card needs at least one of a row's six units.
	/// </summary>
	private int[,] m_PageInfo = { { -1, -1, -1, -1, -1, -1 }, { -1, -1, -1, -1, -1, -1 } };
	/// <summary>
	/// Space units currently taken in each row; PlaceACard adds to it and RemoveACard subtracts.
	/// </summary>
	private int[] m_RowSpaceUsed = { 0, 0 };
	private int m_PageNow;
	/// <summary>
	/// Zero-based index of the last page, so a single page of cards gives 0.
	/// </summary>
	private int m_PageMax;
	/// <summary>
	/// Set while ShowPage rebuilds the rows, so a nested call does nothing.
	/// </summary>
	public bool m_Page_Showing_Lock;

	public SIM_ShopPackGachaExec.Element[] m_CardData;

	public CardlistInfo[] m_CardlistInfo;
	public int[] m_CardSortInfo;


	protected CNetDeleteRequest NetRequestDelete = new CNetDeleteRequest();
	public ShopNetAccessScript m_NetAccess;
	/// <summary>
	/// True while CardFlow runs; CardFlowMng uses it to ignore further taps.
	/// </summary>
	bool m_StartCardFlow = false;

	/// <summary>
	/// Empty wrapper object that the scroll lists accept as an item; the card decal is parented
	/// under it.
	/// </summary>
	static GameObject instantiateListItemContainer()
	{
		GameObject	item = new GameObject("List Item Container");
		item.AddComponent<UIListItemContainer>();

		return item;
	}

	public void SetInitData(SIM_ShopPackGachaExec.Element[] array)
	{
		// An empty array leaves earlier data and the lists untouched.
		if (array.Length < 1) return;

		m_CardData = array;

		m_CardlistInfo = new CardlistInfo[array.Length];
		m_CardSortInfo = new int[array.Length];

		int pagespace = 0;
		int rowmaxnow = 0;
		int pagenum = 0;

		for (int i = 0; i < array.Length; i++)
		{
			m_CardSortInfo[i] = i;

			MonsterDataBase.Monster mtmp = AppGlobal.GetMonster(array[i].monster.m_id);
			// A monster whose size is 1 takes two units; any other size takes one.
			m_CardlistInfo[i].space_needed = (mtmp.size == 1 ? m_SizeSpace_L : m_SizeSpace_S);
			m_CardlistInfo[i].rarity_value = Convert_Rarity_To_Localdef(mtmp.rarity);
		}

		// Sorting must come before paging, because pages are assigned in sorted order.
		SortCards();

		for (int i = 0; i < array.Length; i++)
		{
			int idx = m_CardSortInfo[i];
			// Example with seven small cards, then one large card: cards 1 to 6 fill row 0 of page
			// 0. Card 7 overflows and starts row 1 with 1 unit, and card 8 brings that row to 3. A
			// later overflow from row 1 starts page 1 at row 0.
			if (pagespace + m_CardlistInfo[idx].space_needed > m_RowSpaceMax)
			{
				if (rowmaxnow == 0) rowmaxnow++;
				else
				{
					pagenum++;
					rowmaxnow = 0;
				}
				pagespace = m_CardlistInfo[idx].space_needed;
			}
			else pagespace += m_CardlistInfo[idx].space_needed;
			
			m_CardlistInfo[idx].page_no = pagenum;
		}

		// The last card's page becomes the last page.
		m_PageMax = pagenum;

		PlaceCards();

	}

	/// <summary>
	/// Values 0 to 4 pass through and any other value becomes 0, which keeps rarity_value*2 inside
	/// SortCards' ten buckets.
	/// </summary>
	public int Convert_Rarity_To_Localdef(int gamedef_rarity)
	{
		switch (gamedef_rarity)
		{
			case 0:
				return 0;
			case 1:
				return 1;
			case 2:
				return 2;
			case 3:
				return 3;
			case 4:
				return 4;
			default:
				return 0;
		}
	}

	/// <summary>
	/// Follows one bucket's chain in workspace, where column 0 is a card index and column 1 is the
	/// next workspace row or -1. It writes card indices at write_to_array_pos until the chain ends
	/// or out_array is full, recursing once per element.
	/// </summary>
	void OutputSortList(ref int[] out_array, ref int write_to_array_pos, int[,] workspace, int work_pos)
	{
		if (work_pos < 0) return;

		if (write_to_array_pos < out_array.Length)
		{
			out_array[write_to_array_pos] = workspace[work_pos, 0];
			write_to_array_pos++;
			OutputSortList(ref out_array, ref write_to_array_pos, workspace, workspace[work_pos, 1]);
		}
		else return;
	}

	/// <summary>
	/// Bucket sort by rarity that keeps the input order within each rarity. Each live entry is
	/// appended to a linked list for bucket rarity*2, then buckets are emitted from 9 down to 0, so
	/// the highest rarity comes first. Example: cards 0, 1 and 2 with rarities 1, 3 and 1 come out
	/// in the order 1, 0, 2. Entries already -1 are dropped, and the tail is refilled with -1.
	/// </summary>
	public void SortCards()
	{
		if (m_CardSortInfo == null) return;
		
		int wkrarit = 0, sendpos = 0;
		int[,] workspace = new int[m_CardSortInfo.Length, 2];
		int[] ratAhead = { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
		int[] ratAfter = { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
		
		for (int i = 0; i < m_CardSortInfo.Length; i++)
		{
			if (m_CardSortInfo[i] > -1)
			{
				wkrarit = (m_CardlistInfo[m_CardSortInfo[i]].rarity_value) * 2;
				wkrarit += 0;
				workspace[i, 0] = m_CardSortInfo[i];
				workspace[i, 1] = -1;
				// ratAhead keeps each bucket's first workspace row and ratAfter its last, so
				// appending links the previous tail to row i.
				if (ratAhead[wkrarit] == -1)
				{
					ratAhead[wkrarit] = i;
				}
				else
				{
					workspace[ratAfter[wkrarit], 1] = i;
				}
				ratAfter[wkrarit] = i;
			}
		}


		for (int i = 9; i >=0; i--)
		{
			OutputSortList(ref m_CardSortInfo, ref sendpos, workspace, ratAhead[i]);
		}
		
		if (sendpos < m_CardSortInfo.Length)
		{
			for (int i = sendpos; i < m_CardSortInfo.Length; i++)
			{
				m_CardSortInfo[sendpos] = -1;
				sendpos++;
			}
		}
	}
	
	/// <summary>
	/// Walks the sorted cards and moves to the next row whenever a card would overflow the current
	/// one; PlaceACard drops rows past 1, so only the first page reaches the lists.
	/// </summary>
	public void PlaceCards()
	{
		int pagespace = 0;
		int rowmaxnow = 1;
		int pagenum = 0;
		
		for (int i = 0; i < m_CardSortInfo.Length; i++)
		{
			if (m_CardSortInfo[i] > -1)
			{
				if (pagespace + m_CardlistInfo[m_CardSortInfo[i]].space_needed > m_RowSpaceMax)
				{
					pagenum++;
					rowmaxnow = 1;
					pagespace = m_CardlistInfo[m_CardSortInfo[i]].space_needed;
					PlaceACard(pagenum, i);
				}
				else
				{
					rowmaxnow++;
					pagespace += m_CardlistInfo[m_CardSortInfo[i]].space_needed;
					PlaceACard(pagenum, i);
				}
			}
		}
	}

	/// <summary>
	/// sort_idx is a position in m_CardSortInfo, not a card index. Rows other than 0 and 1, and a
	/// failed prefab load, return without placing anything.
	/// </summary>
	public void PlaceACard(int row, int sort_idx)
	{
		if (row > 1 || row < 0) return;

		UnityEngine.Object objCardPrefab = ResourceManager.Load("SIM/Shop/Prefabs/ShopPackLineupCard");
		if (objCardPrefab == null) return;

		GameObject	item = instantiateListItemContainer();
		
		// instantiate card decal from prefab
		GameObject	objPackCardDecal = (GameObject)GameObject.Instantiate(objCardPrefab);
		ShopPackLineupCardScript decal_monster_status = objPackCardDecal.GetComponent<ShopPackLineupCardScript>();
		// The decal reports taps back to CardTapped and carries the card's add_u_id as its unique
		// id.
		decal_monster_status.InitWithUniqID(m_CardData[m_CardSortInfo[sort_idx]].monster, new ShopPackLineupCardScript.Callback(this.CardTapped), m_CardData[m_CardSortInfo[sort_idx]].add_u_id);
		objPackCardDecal.transform.parent = item.transform;
		objPackCardDecal.transform.localPosition = Vector3.zero;

		if (row == 0)
		{
			m_ScrollList.AddItem( item );
			m_RowSpaceUsed[0] += m_CardlistInfo[m_CardSortInfo[sort_idx]].space_needed;
			// The new item is last in the list, so its slot is Count - 1; callers check row space
			// first, which keeps this within the six columns.
			m_PageInfo[0, (m_ScrollList.Count - 1)] = sort_idx;
		}
		else
		{
			m_ScrollList2.AddItem( item );
			m_RowSpaceUsed[1] += m_CardlistInfo[m_CardSortInfo[sort_idx]].space_needed;
			m_PageInfo[1, (m_ScrollList2.Count - 1)] = sort_idx;
		}
	}
	
	/// <summary>
	/// Clears one slot and shifts later slots left until it reaches an empty one, so the row stays
	/// packed the same way as the scroll list after RemoveItem.
	/// </summary>
	protected void RemoveCardPageInfo(int row, int pos_in_row)
	{
		m_PageInfo[row, pos_in_row] = -1;

		for (int i = pos_in_row; i < (m_RowSpaceMax - 1); i++)
		{
			if (m_PageInfo[row, i + 1] == -1) break;
			m_PageInfo[row, i] = m_PageInfo[row, i + 1];
			m_PageInfo[row, i + 1] = -1;
		}
	}

	/// <summary>
	/// Takes the card out of its row and list and frees its space. With is_delete, its
	/// m_CardSortInfo entry becomes -1 and no page shows it again; without it, the card only leaves
	/// the view. Returns false for a negative or out-of-range slot, or for a row other than 0 and
	/// 1.
	/// </summary>
	public bool RemoveACard(int row, int pos_in_row, bool is_delete)
	{
		if (pos_in_row > -1)
		{
			if (row == 0 && pos_in_row < m_ScrollList.Count)
			{
				// The space is read through m_CardSortInfo, so it has to be subtracted before that
				// entry is cleared.
				m_RowSpaceUsed[0] -= m_CardlistInfo[m_CardSortInfo[m_PageInfo[0, pos_in_row]]].space_needed;
				if (is_delete) m_CardSortInfo[m_PageInfo[0, pos_in_row]] = -1;
				RemoveCardPageInfo(0, pos_in_row);
				m_ScrollList.RemoveItem(pos_in_row, true);
				return(true);
			}
			if (row == 1 && pos_in_row < m_ScrollList2.Count)
			{
				m_RowSpaceUsed[1] -= m_CardlistInfo[m_CardSortInfo[m_PageInfo[1, pos_in_row]]].space_needed;
				if (is_delete) m_CardSortInfo[m_PageInfo[1, pos_in_row]] = -1;
				RemoveCardPageInfo(1, pos_in_row);
				m_ScrollList2.RemoveItem(pos_in_row, true);
				return(true);
			}
		}
		return(false);
	}

	public void SetInitData(SIM_ShopPackGachaExec GachaData)
	{
		SetInitData(GachaData.element);
	}

	void CardTapped(ShopPackLineupCardScript card)
	{
		StartCoroutine(CardFlowMng(card));
	}

	/// <summary>
	/// Runs at most one CardFlow at a time; a tap while one is open ends here at once.
	/// </summary>
	IEnumerator CardFlowMng(ShopPackLineupCardScript card)
	{
		if (m_StartCardFlow) yield break;
		m_StartCardFlow = true;
		
		yield return StartCoroutine( CardFlow(card) );
		
		m_StartCardFlow = false;
		yield break;
	}

	/// <summary>
	/// Finds the card by unique id in row 0, then in row 1, removes it for good, and then refills
	/// the current page.
	/// </summary>
	void RemoveCardFromList(int u_id)
	{
		int hitrow = -1;

		if (m_ScrollList.Count > 0)
		{
			for (int i = 0; i < m_ScrollList.Count; i++)
			{
				IUIListObject lo = m_ScrollList.GetItem(i);
				if (lo == null) continue;
				ShopPackLineupCardScript card = lo.gameObject.GetComponentInChildren<ShopPackLineupCardScript>();
				if (card == null) continue;
				if (card.m_UniqID == u_id)
				{
					hitrow = (RemoveACard(0, i, true) ? 0 : -1);
					break;
				}
			}
		}

		if (hitrow == -1 && m_ScrollList2.Count > 0)
		{
			for (int i = 0; i < m_ScrollList2.Count; i++)
			{
				IUIListObject lo = m_ScrollList2.GetItem(i);
				if (lo == null) continue;
				ShopPackLineupCardScript card = lo.gameObject.GetComponentInChildren<ShopPackLineupCardScript>();
				if (card == null) continue;
				if (card.m_UniqID == u_id)
				{
					hitrow = (RemoveACard(1, i, true) ? 1 : -1);
					break;
				}
			}
		}

		bool addedtorow1 = false;

		if (hitrow == 0)
		{
			if (m_ScrollList2.Count > 0)
			{
				// After a removal from row 0, the first card of row 1 moves up if it fits. It is
				// placed in row 0 before it leaves row 1, and a successful move counts as a row-1
				// removal below.
				if (m_CardSortInfo[m_PageInfo[1, 0]] > -1 && (m_RowSpaceUsed[0] + m_CardlistInfo[m_CardSortInfo[m_PageInfo[1, 0]]].space_needed) <= m_RowSpaceMax)
				{
					PlaceACard(0, m_PageInfo[1, 0]);
					addedtorow1 = RemoveACard(1, 0, false);
				}
			}
			else
			{
				// When row 0 empties, row 1 is empty and an earlier page exists, the view steps
				// back a page; m_PageMax shrinks if the current page was the last.
				if (m_ScrollList.Count == 0 && m_PageNow > 0)
				{
					if (m_PageNow == m_PageMax) m_PageMax--;

					ShowPage(--m_PageNow);
				}
			}
		}

		// Refills row 1 and renumbers the later pages. The first card found on a later page moves
		// into row 1 if it fits. All other later cards, including that one when it does not fit,
		// are repaged from m_PageNow + 1 with the same two-rows-of-six rule, with pagenum counting
		// the row.
		if (hitrow == 1 || addedtorow1)
		{
			bool checktop = false;
			int firsttopage = -1;
			int pagenum = 0;
			int rowpagemax = 0;

			for (int i = 0; i < m_CardSortInfo.Length; i++)
			{
				if (m_CardSortInfo[i] > -1 && m_CardlistInfo[m_CardSortInfo[i]].page_no > m_PageNow)
				{
					if (!checktop && (m_RowSpaceUsed[1] + m_CardlistInfo[m_CardSortInfo[i]].space_needed) <= m_RowSpaceMax)
					{
						checktop = true;
						m_CardlistInfo[m_CardSortInfo[i]].page_no = m_PageNow;
						firsttopage = m_PageNow;
						PlaceACard(1, i);
					}
					else
					{
						checktop = true;
						if (firsttopage < m_PageNow + 1) firsttopage = m_PageNow + 1;
						
						// Example: with twelve small later cards and the first moved up, the other
						// eleven all get page m_PageNow + 1, six in row 0 and five in row 1.
						if (rowpagemax + m_CardlistInfo[m_CardSortInfo[i]].space_needed > m_RowSpaceMax)
						{
							rowpagemax = m_CardlistInfo[m_CardSortInfo[i]].space_needed;
							if (pagenum == 1)
							{
								firsttopage++;
								pagenum = 0; 
							}
							else pagenum++;
						}
						else rowpagemax += m_CardlistInfo[m_CardSortInfo[i]].space_needed;

						m_CardlistInfo[m_CardSortInfo[i]].page_no = firsttopage;
					}
				}
			}

			// m_PageMax becomes the last page written; with no later cards it keeps its value.
			if (firsttopage > -1) m_PageMax = firsttopage;
		}
	}

	/// <summary>
	/// Empties both lists without deleting anything, then places the page's cards in sorted order:
	/// row 0 first, then row 1 once row 0 is full. A card that fits in neither row stays hidden.
	/// </summary>
	public void ShowPage(int page_no)
	{
		if (m_Page_Showing_Lock) return;
		m_Page_Showing_Lock = true;

		// Removing from the end leaves earlier slot indices unchanged while each card's space is
		// subtracted.
		for (int i = (m_ScrollList.Count - 1); i > -1; i--) RemoveACard(0, i, false);
		for (int i = (m_ScrollList2.Count - 1); i > -1; i--) RemoveACard(1, i, false);

		for (int i = 0; i < m_CardSortInfo.Length; i++)
		{
			if (m_CardSortInfo[i] > -1 && m_CardlistInfo[m_CardSortInfo[i]].page_no == page_no)
			{
				if ((m_RowSpaceUsed[0] + m_CardlistInfo[m_CardSortInfo[i]].space_needed) <= m_RowSpaceMax)
				{
					PlaceACard(0, i);
				}
				else if ((m_RowSpaceUsed[1] + m_CardlistInfo[m_CardSortInfo[i]].space_needed) <= m_RowSpaceMax)
				{
					PlaceACard(1, i);
				}
				else {}
			}
		}

		m_Page_Showing_Lock = false;
	}

	public void PageScrollLeft()
	{
		// m_PageNow changes before ShowPage runs and is kept within 0 to m_PageMax.
		if (m_PageNow > 0) ShowPage(--m_PageNow);
	}

	public void PageScrollRight()
	{
		if (m_PageNow < m_PageMax) ShowPage(++m_PageNow);
	}

	/// <summary>
	/// Sell sequence: card detail window, then confirmation, then delete request, then a result
	/// message. Each window is polled every frame until its Status leaves NONE, and it is destroyed
	/// before the next step; any answer other than SELL, and then OK, ends the flow.
	/// </summary>
	IEnumerator CardFlow(ShopPackLineupCardScript card)
	{

		// make card popup window and display popup window
		GameObject cardWindow	= (GameObject)GameObject.Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/ShopPackCardWindow"));
		SceneManager.AppendSceneRoot(cardWindow);
		cardWindow.transform.position = new Vector3(0f, 0f, transform.position.z - 1f);  // make sure this shows up in front
		ShopPackCardWindowScript cardWindowScript = cardWindow.GetComponent<ShopPackCardWindowScript>();

		// The sell button is hidden for a card with a nonzero unique id and shown in the SOLD
		// state when the id is 0.
		ShopPackCardWindowScript.ButtonState sellname = (card.m_UniqID != 0 ? ShopPackCardWindowScript.ButtonState.HIDE : ShopPackCardWindowScript.ButtonState.SOLD);
		cardWindowScript.SetInitData(card.m_MonsterData, ShopPackCardWindowScript.ButtonState.HIDE, sellname, ShopPackCardWindowScript.ButtonState.HIDE);

		while( cardWindowScript.Status == ShopPackCardWindowScript.STATUS.NONE ) yield return null;

		ShopPackCardWindowScript.STATUS ret = cardWindowScript.Status;

		cardWindowScript.Close();
		Destroy( cardWindow );
		cardWindowScript = null;
		cardWindow = null;
		
		if (ret != ShopPackCardWindowScript.STATUS.SELL) yield break;

		string shown_name_0 = Report.GetMonsterName(card.m_MonsterData);

		string sell_yesno_msg = MLTable.GetString(160);
		sell_yesno_msg = sell_yesno_msg.Replace("[MONSTER_01]", shown_name_0);
		// The literal 10 fills the value placeholder here and in the result message.
		sell_yesno_msg = sell_yesno_msg.Replace("[VALUE_01]", 10.ToString());
		
		// make server submit window
		GameObject cardsellconfwindow	= (GameObject)Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/ShopPoleConfirmWindow"));
		SceneManager.AppendSceneRoot(cardsellconfwindow);
		cardsellconfwindow.transform.position = new Vector3(0f, 0f, transform.position.z - 1f);  // make sure this shows up in front
		cardsellconfwindow.GetComponentInChildren<GenericWindow>().m_Text = sell_yesno_msg;
		PoleGenericWindowScript cardsellconfWindowScript	= cardsellconfwindow.GetComponent<PoleGenericWindowScript>() as PoleGenericWindowScript;

		while( cardsellconfWindowScript.Status == PoleGenericWindowScript.STATUS.NONE ) yield return null;

		PoleGenericWindowScript.STATUS	submitwinResult	= cardsellconfWindowScript.Status;
		
		Destroy(cardsellconfwindow);
		cardsellconfWindowScript = null;
		cardsellconfwindow = null;

		if (submitwinResult != PoleGenericWindowScript.STATUS.OK) yield break;

		NetRequestDelete.Init(card.m_UniqID);

		yield return StartCoroutine(m_NetAccess.Access(NetRequestDelete));
		
		// On a failed request the card stays in the list and no message is shown.
		if (NetRequestDelete.IsError()) yield break;

		// The card leaves the list before the result window opens.
		RemoveCardFromList(card.m_UniqID);

		string shown_name_1 = Report.GetMonsterName(card.m_MonsterData);

		string soldupmsg = MLTable.GetString(369);
		soldupmsg = soldupmsg.Replace("[MONSTER_01]", shown_name_1);
		soldupmsg = soldupmsg.Replace("[VALUE_01]", 10.ToString());
		
		// make server submit window
		GameObject cardsoldupwindow	= (GameObject)Instantiate(ResourceManager.Load("SIM/Shop/Prefabs/ShopPoleMessageWindow"));
		SceneManager.AppendSceneRoot(cardsoldupwindow);
		cardsoldupwindow.transform.position = new Vector3(0f, 0f, transform.position.z - 1f);  // make sure this shows up in front
		cardsoldupwindow.GetComponentInChildren<GenericWindow>().m_Text = soldupmsg;
		PoleGenericWindowScript	soldupWindowScript	= cardsoldupwindow.GetComponent<PoleGenericWindowScript>() as PoleGenericWindowScript;

		while( soldupWindowScript.Status == PoleGenericWindowScript.STATUS.NONE ) yield return null;
		
		Destroy(cardsoldupwindow);
		soldupWindowScript = null;
		cardsoldupwindow = null;
		
	}

	/// <summary>
	/// Checked every frame: the previous-page arrow is hidden on page 0 and the next-page arrow on
	/// the last page.
	/// </summary>
	private void Update()
	{
		if (m_PageNow <= 0) m_PreviousPage.gameObject.renderer.enabled = false;
		else m_PreviousPage.gameObject.renderer.enabled = true;
		if (m_PageNow >= m_PageMax) m_NextPage.gameObject.renderer.enabled = false;
		else m_NextPage.gameObject.renderer.enabled = true;
	}


}
