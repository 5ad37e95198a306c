/*
 * Holds card pages as lists of indexes into m_List.monsters, plus a cursor made of a page and an
 * index within that page. The cursor wraps across pages in both directions. The box window fills
 * m_Pages and m_List, and the card window steps the cursor with Next and Before to show the
 * neighbouring monster.
 */
using UnityEngine;
using System.Collections.Generic;

// シャクレ表示用
public class CPackBoxGachaPageManager
{
	public List<List<int>> m_Pages = new List<List<int>>();
	public SIM_ShopPackGachaBoxList m_List;

	protected int m_Index;
	protected int m_Page;

	public List<int> CurrentPage
	{
		get{ return m_Pages[m_Page]; }
	}
	public SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster GetMonster( int indexInPage )
	{
		int index = CurrentPage[indexInPage];
		return m_List.monsters[index];
	}

	public int Index
	{
		get{ return m_Index; }
		set{ m_Index = value; }
	}

	public int Page
	{
		get{ return m_Page; }
		// Adding Count before the modulo lets negative values wrap: with 3 pages, -1 becomes 2.
		set{ m_Page = (value + m_Pages.Count) % m_Pages.Count; }
	}
	public void NextPage()
	{
		m_Page++;
		m_Page %= m_Pages.Count;
		m_Index = 0;
	}
	public void BeforePage()
	{
		m_Page--;
		m_Page += m_Pages.Count;
		m_Page %= m_Pages.Count;
		m_Index = CurrentPage.Count - 1;
	}

	public void Next()
	{
		m_Index++;
		if ( m_Index >= CurrentPage.Count ) {
			NextPage();
		}
	}
	public void Before()
	{
		m_Index--;
		if ( m_Index < 0 ) {
			BeforePage();
		}
	}

	public SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster GetCurrentMonster()
	{
		return GetMonster( m_Index );
	}

	public void Clear()
	{
		m_Pages.Clear();
		m_List = null;
		m_Page = 0;
		m_Index = 0;
	}
}
