/*
 * Highlights whichever scroll-list item the list reports as nearest and remembers that item's
 * index and filter id. Init queues a one-shot start: the next Update scrolls to the given index,
 * or for index 0 colours that item at once. Each frame, when the nearest item changes, the old one
 * goes back to white and the new one turns cyan.
 */
using UnityEngine;

public class AuctionFilerWindowScript : MonoBehaviour
{
	public ShopUIScrollList m_ScrollList = null;
	public SpriteText m_Text = null;
	public bool m_Update = false;
	public int m_ItemInitIndex = 0;
	/// <summary>
	/// -1 until a nearest item is found; InitColor skips negative indexes.
	/// </summary>
	public int m_ItemIndex = (-1);
	public int m_FilterID = (-1);
	
	public void Init(int index)
	{
		m_ItemInitIndex = index;
		m_Update = true;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (m_Update) {
			if (m_ItemInitIndex != 0) {
				m_ScrollList.ScrollToItem(m_ItemInitIndex, 0.0f);
			}
			else {
				ChangeColor(m_ItemInitIndex);
			}
			m_Update = false;
		}
		
		IUIListObject item = m_ScrollList.GetNearestItem();
		if (item != null) {
			if (m_ItemIndex != item.gameObject.GetComponent<AuctionFilterNumManager>().m_ItemIndex) {
				//変更
				InitColor(m_ItemIndex);
				m_ItemIndex = item.gameObject.GetComponent<AuctionFilterNumManager>().m_ItemIndex;
				m_FilterID = item.gameObject.GetComponent<AuctionFilterNumManager>().m_FilterID;
				ChangeColor(m_ItemIndex);
			}
		}
	}
	
	void InitColor(int index)
	{
		if (index < 0) return;
		
		IUIListObject item = m_ScrollList.GetItem(index);		
		if (item == null) return;
		if (item.gameObject.activeInHierarchy == false) return;
		
		m_Text = item.gameObject.GetComponentInChildren<SpriteText>();
		m_Text.Color = new Color(1,1,1,1);
	}
	
	void ChangeColor(int index)
	{
		IUIListObject item = m_ScrollList.GetItem(index);		
		if (item == null) return;
		if (item.gameObject.activeInHierarchy == false) return;
		
		m_Text = item.gameObject.GetComponentInChildren<SpriteText>();
		m_Text.Color = new Color(0,1,1,1);
	}
}
