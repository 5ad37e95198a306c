// Stand-in for the EZ GUI plugin: a button that is an item of a UIScrollList; clicking it selects
// it in its list.
using UnityEngine;

public class UIListItem : UIButton, IUIListObject
{
	protected int m_index;
	protected bool m_selected;
	protected UIScrollList m_list;

	public int Index
	{
		get { return m_index; }
		set { m_index = value; }
	}

	public bool selected
	{
		get { return m_selected; }
		set { m_selected = value; }
	}

	public SpriteText TextObj
	{
		get { return spriteText; }
	}

	public void SetList(UIScrollList list)
	{
		m_list = list;
	}

	protected override void Clicked()
	{
		base.Clicked();
		if (m_list != null)
			m_list.DidSelect(this);
	}
}
