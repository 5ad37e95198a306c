// Stand-in for the EZ GUI plugin: an item of a UIScrollList that holds other controls and
// sprites; clicking it selects it in its list.
using UnityEngine;
using System.Collections.Generic;

public class UIListItemContainer : ControlBase, IUIListObject
{
	protected int m_index;
	protected bool m_selected;
	protected UIScrollList m_list;
	protected List<GameObject> m_children = new List<GameObject>();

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

	public UIScrollList GetScrollList()
	{
		return m_list;
	}

	/// <summary>
	/// Takes every sprite and control below this object as one of its children.
	/// </summary>
	public void ScanChildren()
	{
		m_children.Clear();
		foreach (SpriteRoot sprite in GetComponentsInChildren<SpriteRoot>(true))
			if (sprite != this)
				AddChild(sprite.gameObject);
		foreach (SpriteText text in GetComponentsInChildren<SpriteText>(true))
			AddChild(text.gameObject);
	}

	public void AddChild(GameObject go)
	{
		if (go != null && !m_children.Contains(go))
			m_children.Add(go);
	}

	public void RemoveChild(GameObject go)
	{
		m_children.Remove(go);
	}

	/// <summary>
	/// Puts the object under this container and takes it as a child.
	/// </summary>
	public void MakeChild(GameObject go)
	{
		go.transform.parent = transform;
		AddChild(go);
	}

	protected override void Clicked()
	{
		base.Clicked();
		if (m_list != null)
			m_list.DidSelect(this);
	}
}
