using UnityEngine;

/** PresentFilerWindowScript
 * 選択項目リスト操作を管理
 * 該当項目取得FUNC、選択描画FUNC
 * 
 */
public class PresentFilerWindowScript : MonoBehaviour {
	public ShopUIScrollList		m_ScrollList;

	// INPUT
	public bool					m_Update;		// 強制更新フラグ

	// STATUS
	protected int				m_PrevItemIndex;
	public int					m_ItemIndex = -1;
	public int					m_FilterID = -1;
	
	public void Init(int index)
	{
		m_PrevItemIndex = -1;
		m_ItemIndex = index;
		m_Update = true;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	/// 選択項目リストのアイテム操作
	void Update()
	{
		// The index is saved before this frame's change, so IndexChanged is true only in the frame
		// the selection moves.
		m_PrevItemIndex = m_ItemIndex;

		if (m_Update)
		{
			// Index 0 needs no scroll, so it is coloured directly; other indexes are scrolled to
			// and then coloured.
			if (m_ItemIndex != 0)
			{
				m_ScrollList.ScrollToItem(m_ItemIndex, 0);
				ChangeColor(m_ItemIndex);
			}
			else
			{
				ChangeColor(m_ItemIndex);
			}
			m_Update = false;
		}

		IUIListObject Nearest = m_ScrollList.GetNearestItem();

		// The item nearest the scroll position becomes the selection: the old one goes white and
		// the new one cyan.
		if (Nearest != null && m_ItemIndex != Nearest.Index)
		{
			InitColor(m_ItemIndex);

			// 項目IDを変更・描画を変更
			m_ItemIndex = Nearest.Index;
			ChangeColor(m_ItemIndex);
		}
	}

	// 色初期化
	private void InitColor(int index)
	{
		// 正常データチェック
		if (index >= 0)
		{
			IUIListObject Item = m_ScrollList.GetItem(index);
			
			// 旧項目を修正
			if (Item != null)
			{
				SpriteText[] st = Item.gameObject.GetComponentsInChildren<SpriteText>(true);
				st[0].Color = new Color(1,1,1,1);
			}
		}
	}

	// 色変更
	private void ChangeColor(int index)
	{
		//ListArea
		IUIListObject Item = m_ScrollList.GetItem(index);
		
		// 現在項目色を変更
		if (Item != null)
		{	
			SpriteText[] st = Item.gameObject.GetComponentsInChildren<SpriteText>(true);
			st[0].Color = new Color(0,1,1,1);
		}
	}

	
	// Get/Setメソッド
	public int GetIndex() {
		return m_ItemIndex;
	}
	public bool IndexChanged() {
		return (m_ItemIndex != m_PrevItemIndex);
	}
}
