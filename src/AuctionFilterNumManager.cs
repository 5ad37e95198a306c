/*
 * Per-item data read by AuctionFilerWindowScript: the item's list index and filter id.
 */
using UnityEngine;

public class AuctionFilterNumManager : MonoBehaviour
{
	public int m_ItemIndex = 0;
	public int m_FilterID = 0;
}
