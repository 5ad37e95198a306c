/*
 * Splits a gacha list's monsters into pages of list indices and keeps a cursor, made of a page and
 * a position in that page, for stepping through them one monster at a time. Callers fill m_Pages
 * and m_List. Next and Before move the position and roll onto the neighbouring page, and NextPage
 * and BeforePage wrap around at either end.
 */
using System.Collections.Generic;
using ServerDataDefine;

public class CPackLineupMonsterPageManager
{
    public SIM_ShopPackGachaList m_List;
    protected int m_Index;
    protected int m_Page;
    /// <summary>
    /// Each inner list holds indices into m_List.monsters for one page, in display order.
    /// </summary>
    public List<List<int>> m_Pages = new List<List<int>>();

    public List<int> CurrentPage
    {
        get { return m_Pages[ m_Page ]; }
    }

    public SIM_ShopPackGachaList.SIM_GachaListMonster GetMonster( int indexInPage )
    {
        int index = CurrentPage[ indexInPage ];
        return m_List.monsters[ index ];
    }

    public int Index
    {
        get { return m_Index; }
        set { m_Index = value; }
    }

    public int Page
    {
        get { return m_Page; }
        set
        {
            if( m_Pages.Count <= 0 )
            {
                m_Page = 0;
                return;
            }
            // Adding the count first lets -1 wrap to the last page: with 3 pages, a value of -1
            // gives (-1+3)%3 = 2.
            m_Page = ( value + m_Pages.Count ) % m_Pages.Count;
        }
    }

    public void NextPage()
    {
        if( m_Pages.Count <= 0 )
        {
            return;
        }
        m_Page++;
        m_Page %= m_Pages.Count;
        m_Index = 0;
    }

    public void BeforePage()
    {
        if( m_Pages.Count <= 0 )
        {
            return;
        }
        m_Page--;
        m_Page += m_Pages.Count;
        m_Page %= m_Pages.Count;
        // Landing on the last entry of the previous page lets Before keep stepping backwards
        // across pages.
        m_Index = CurrentPage.Count - 1;
    }

    public void Next()
    {
        m_Index++;
        if( m_Index >= CurrentPage.Count )
        {
            NextPage();
        }
    }

    public void Before()
    {
        m_Index--;
        if( m_Index < 0 )
        {
            BeforePage();
        }
    }

    public SIM_ShopPackGachaList.SIM_GachaListMonster GetCurrentMonster()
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
