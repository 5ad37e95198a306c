using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class Shop Collection Page.
/// </summary>
public class ShopCollectionPage
{
    /// <summary>
    /// This holds the cards for one page.
    /// </summary>
    public List<SIM_ShopPackGachaList.SIM_GachaListMonster> m_CardList = new List<SIM_ShopPackGachaList.SIM_GachaListMonster>();

    /// <summary>
    /// Max Card Value
    /// </summary>
    public static int PAGE_NUM_S = 24;

    /// <summary>
    /// Max Card Value
    /// </summary>
    public static int PAGE_NUM_L = 12;
}
