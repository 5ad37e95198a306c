/*
 * Lays out a pack's monsters on a grid of attach points, one page at a time, and opens a card
 * window when a card is tapped. CreatePage splits the list into pages in the shared page manager,
 * and PlaceCurrentPage spawns cards for the current page. TapCard hands the manager to a
 * ShopPackLineupCardWindowScript so the player can browse, and the page is redrawn when that
 * window closes. Destroy blocks further taps and detaches the open window's callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ServerDataDefine;

[AddComponentMenu("")]
public class ShopPackLineupMonsterScript : MonoBehaviour
{
    public GameObject m_PrefabCardWindow;
    protected GameObject m_InstanceCardWindow;
    /// <summary>
    /// The points are used in pairs. With MaxCardAtOnce as half their count, points num and num+1
    /// share a slot when num / MaxCardAtOnce is equal for both.
    /// </summary>
    public GameObject[] m_AttachPoints;
    public GameObject m_CardPrefab;
    private List<GameObject> m_InstancedCards = new List<GameObject>();
    protected bool m_bDestroying;
    
    protected SIM_ShopPackGachaList m_List;

    protected CPackLineupMonsterPageManager m_PageManager = new CPackLineupMonsterPageManager();

    private void ClearInstancedCard()
    {
        for( int i = 0; i < m_InstancedCards.Count; ++i )
        {
            Destroy( m_InstancedCards[ i ] );
        }
        m_InstancedCards.Clear();
    }

    private void PlaceCard( int index, Vector3 pos, SIM_ShopPackGachaList.SIM_GachaListMonster mns )
	{
		GameObject card = Instantiate( m_CardPrefab ) as GameObject;
		card.transform.position = pos;
		card.transform.parent = transform;
        ShopPackLineupCardScript script  = card.GetComponent< ShopPackLineupCardScript >();
        script.Init( index, mns, TapCard );
        m_InstancedCards.Add(card);
	}

    /// <summary>
    /// Must lay out pages by the same rules as PlaceCurrentPage, which replays them to position
    /// each page's entries.
    /// </summary>
    private void CreatePage()
    {
        int MaxCardAtOnce = m_AttachPoints.Length / 2;
        if( MaxCardAtOnce == 0 )
        {
            return;
        }
        int num = 0;
        List<int> Indices = new List<int>();
        SIM_ShopPackGachaList.SIM_GachaListMonster[] array = m_List.monsters;
        for( int i = 0; i < array.Length; ++i )
        {
            SIM_ShopPackGachaList.SIM_GachaListMonster mns = array[ i ];
            MonsterDataBase.Monster mdb = AppGlobal.GetMonster(mns.monster.m_id);
            // A size-0 monster takes one attach point.
            if( mdb.size == 0 )
            {
                Indices.Add( i );
                num++;
                if( num >= m_AttachPoints.Length )
                {
                    m_PageManager.m_Pages.Add( Indices );
                    num = 0;
                    Indices = new List<int>();
                }
            }
            else
            {
                // A larger monster needs two adjacent points in the same slot, and points are
                // skipped until such a pair is found. With 4 points (slots 0-1 and 2-3), a large
                // monster arriving at num 1 skips point 1 and takes points 2 and 3, which fills
                // the page. Arriving at num 3, it closes the page and starts the next one at
                // points 0 and 1.
                bool bInsert = false;
                while( !bInsert )
                {
                    int slot = num / MaxCardAtOnce;
                    int nextslot = ( num + 1 ) / MaxCardAtOnce;
                    if( slot == nextslot )
                    {
                        Indices.Add( i );
                        num++;
                        bInsert = true;
                    }
                    num++;
                    if( num >= m_AttachPoints.Length )
                    {
                        m_PageManager.m_Pages.Add( Indices );
                        num = 0;
                        Indices = new List<int>();
                    }
                }
            }
        }
        //最後のページを入れる
        if( Indices != null && Indices.Count > 0 )
        {
            m_PageManager.m_Pages.Add( Indices );
        }
    }
    private void PlaceCurrentPage( int currentpage )
    {
        if( m_PageManager.m_Pages.Count <= 0 )
        {
            return;
        }
        //最大数を割り出す
        int MaxCardAtOnce = m_AttachPoints.Length / 2;
        if( MaxCardAtOnce == 0 )
        {
            return;
        }
        //要素
        SIM_ShopPackGachaList.SIM_GachaListMonster[] array = m_List.monsters;
        ClearInstancedCard();
        int num = 0;
        List<int> Indices = m_PageManager.CurrentPage;
        for( int i = 0; i < Indices.Count; ++i )
        {
            int index = Indices[ i ];
            SIM_ShopPackGachaList.SIM_GachaListMonster mns = array[ index ];
            // Stops once every attach point has been used.
            if( num >= m_AttachPoints.Length )
            {
                break;
            }
            MonsterDataBase.Monster mdb = AppGlobal.GetMonster(mns.monster.m_id);
            if( mdb.size == 0 )
            {
                // The position within the page, i, becomes the card's m_Index, which TapCard hands
                // to the page manager.
                PlaceCard( i, m_AttachPoints[ num ].transform.position, mns );
            }
            else
            {
                bool bInsert = false;
                while( !bInsert )
                {
                    // If no pair fits before the last point, the monster is left unplaced.
                    if( num + 1 >= m_AttachPoints.Length )
                    {
                        break;
                    }
                    int slot = num / MaxCardAtOnce;
                    int nextslot = ( num + 1 ) / MaxCardAtOnce;
                    if( slot == nextslot )
                    {
                        Vector3 pos = m_AttachPoints[ num ].transform.position;
                        Vector3 nextpos = m_AttachPoints[ num + 1 ].transform.position;
                        // A large card sits midway between the two points it occupies.
                        PlaceCard( i, ( pos + nextpos ) / 2.0f, mns );
                        bInsert = true;
                    }
                    num++;
                }
            }
            num++;
        }
    }

    public void Destroy()
    {
        // From here on TapCard ignores taps.
        m_bDestroying = true;
        if( m_InstanceCardWindow != null )
        {
            ShopPackLineupCardWindowScript script = m_InstanceCardWindow.GetComponent< ShopPackLineupCardWindowScript >();
            if( script != null )
            {
                // Detaching the callback keeps the open window's close from calling
                // CloseCardWindow. The window itself stays open.
                script.DlgtOnClose = null;
            }
            m_InstanceCardWindow = null;
        }
    }

    private void Clear()
    {
        m_List = null;
        m_PageManager.Clear();
        ClearInstancedCard();
        AppGlobal.UnloadUnusedAssets();
    }

    public void SetInitData( SimShopPackGachaListResponse list )
    {
        Clear();
        m_List = list.data;
        m_PageManager.m_List = list.data;
        CreatePage();
        // Setting Page through the property gives 0 even when no page was created.
        m_PageManager.Page = 0;
        PlaceCurrentPage( m_PageManager.Page );
    }

    private void PageScrollLeft()
    {
        m_PageManager.BeforePage();
        PlaceCurrentPage( m_PageManager.Page );
    }

    private void PageScrollRight()
    {
        m_PageManager.NextPage();
        PlaceCurrentPage( m_PageManager.Page );
    }

    void TapCard( ShopPackLineupCardScript card )
    {
        if( m_bDestroying )
        {
            return;
        }
        if( m_InstanceCardWindow != null )
        {
            return;
        }
		m_InstanceCardWindow = Instantiate( m_PrefabCardWindow ) as GameObject;
        if( m_InstanceCardWindow == null )
        {
            return;
        }
        SceneManager.AppendSceneRoot( m_InstanceCardWindow );
        Vector3 Pos = m_InstanceCardWindow.transform.position;
        // The window's z is one unit less than this object's local z.
        Pos.z = transform.localPosition.z - 1.0f;
        m_InstanceCardWindow.transform.localPosition = Pos;
		ShopPackLineupCardWindowScript script = m_InstanceCardWindow.GetComponent< ShopPackLineupCardWindowScript >();
        if( script == null )
        {
            return;
        }
        script.DlgtOnClose = CloseCardWindow;
        // The cursor starts on the tapped card, so the window's arrows step from it.
        m_PageManager.Index = card.m_Index;
        script.SetInitData( card.m_MonsterData, m_PageManager );
    }

    void CloseCardWindow()
    {
        m_InstanceCardWindow = null;
        // Browsing in the window may have moved to another page, so the grid is rebuilt for the
        // manager's current page.
        PlaceCurrentPage( m_PageManager.Page );
    }
}
