// Stand-in for the EZ GUI plugin: a scrolling list of items. It keeps its items in order, lays
// them out one after another along its orientation, keeps the scroll position (0 at the first
// item, 1 at the last) and the selection, and reports a selection to its delegates and
// methodToInvoke. Nothing is drawn or clipped.
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stores items, selection and the scroll position as plain fields. Scrolling, by drag, slider or
/// ScrollToItem, changes only scrollPos and the slider's value. Unlike EZ GUI's list, which moves
/// its content and clips items to the viewable area as it scrolls, this stub sets item positions
/// only in RepositionItems.
/// </summary>
public class UIScrollList : MonoBehaviour, IUIObject
{
	public enum ORIENTATION
	{
		HORIZONTAL,
		VERTICAL
	}

	public enum DIRECTION
	{
		TtoB_LtoR,
		POSITIVE = TtoB_LtoR
	}

	public ORIENTATION orientation = ORIENTATION.VERTICAL;
	public DIRECTION direction = DIRECTION.TtoB_LtoR;
	public Vector2 viewableArea;
	public float extraEndSpacing;
	public bool touchScroll = true;
	public EZAnimation.EASING_TYPE snapEasing = EZAnimation.EASING_TYPE.Default;
	public UISlider slider;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	protected List<IUIListObject> items = new List<IUIListObject>();
	protected bool isScrolling;
	protected bool autoScrolling;
	protected float scrollPos;
	protected float contentExtents;
	protected bool m_controlIsEnabled = true;
	protected bool m_dropHandled;
	protected IUIListObject m_selectedItem;
	protected IUIObject m_lastClicked;
	protected EZValueChangedDelegate changeDelegate;

	protected float m_autoScrollStart;
	protected float m_autoScrollTarget;
	protected float m_autoScrollTime;
	protected float m_autoScrollDuration;

	public int Count
	{
		get { return items.Count; }
	}

	public float ContentExtents
	{
		get { return contentExtents; }
	}

	/// <summary>
	/// How much of the content lies outside the viewable area along the list's orientation.
	/// </summary>
	public float UnviewableArea
	{
		get
		{
			float view = orientation == ORIENTATION.HORIZONTAL ? viewableArea.x : viewableArea.y;
			return Mathf.Max(0, contentExtents - view);
		}
	}

	public float ScrollPosition
	{
		get { return scrollPos; }
		set { ScrollListTo(value); }
	}

	public bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set { m_controlIsEnabled = value; }
	}

	public bool DropHandled
	{
		get { return m_dropHandled; }
		set { m_dropHandled = value; }
	}

	public IUIListObject SelectedItem
	{
		get { return m_selectedItem; }
		set
		{
			if (m_selectedItem != null)
				m_selectedItem.selected = false;
			m_selectedItem = value;
			if (value != null)
				value.selected = true;
		}
	}

	public IUIObject LastClickedControl
	{
		get { return m_lastClicked; }
	}

	public IUIListObject SnappedItem
	{
		get { return NearestItem(); }
	}

	public IUIListObject GetItem(int index)
	{
		if (index < 0 || index >= items.Count)
			return null;
		return items[index];
	}

	public IUIListObject AddItem(GameObject itemGO)
	{
		IUIListObject item = itemGO.GetComponent(typeof(IUIListObject)) as IUIListObject;
		if (item == null)
			return null;
		AddItem(item);
		return item;
	}

	public void AddItem(IUIListObject item)
	{
		InsertItem(item, items.Count);
	}

	protected void InsertItem(IUIListObject item, int position)
	{
		if (item == null)
			return;
		position = Mathf.Clamp(position, 0, items.Count);
		item.transform.parent = transform;
		item.SetList(this);
		items.Insert(position, item);
		RepositionItems();
	}

	/// <summary>
	/// Makes a copy of the prefab, gives it the text, and adds it at the end.
	/// </summary>
	public IUIListObject CreateItem(GameObject prefab)
	{
		return CreateItem(prefab, null);
	}

	public IUIListObject CreateItem(GameObject prefab, string text)
	{
		if (prefab == null)
			return null;
		GameObject go = (GameObject)Instantiate(prefab);
		IUIListObject item = AddItem(go);
		if (item != null && text != null)
			item.Text = text;
		return item;
	}

	public void RemoveItem(int index, bool destroy)
	{
		if (index < 0 || index >= items.Count)
			return;
		IUIListObject item = items[index];
		items.RemoveAt(index);
		if (item == m_selectedItem)
			m_selectedItem = null;
		item.SetList(null);
		if (destroy)
			Destroy(item.gameObject);
		RepositionItems();
	}

	public void RemoveItem(IUIListObject item, bool destroy)
	{
		RemoveItem(items.IndexOf(item), destroy);
	}

	public void ClearList(bool destroy)
	{
		while (items.Count > 0)
		{
			IUIListObject item = items[items.Count - 1];
			items.RemoveAt(items.Count - 1);
			item.SetList(null);
			if (destroy)
				Destroy(item.gameObject);
		}
		m_selectedItem = null;
		RepositionItems();
	}

	/// <summary>
	/// Lays the items out one after another from the first item's place, numbers them, and sums
	/// the content extents. Scrolling does not move them.
	/// </summary>
	public void RepositionItems()
	{
		float offset = 0;
		float firstHalf = 0;
		for (int i = 0; i < items.Count; ++i)
		{
			IUIListObject item = items[i];
			item.Index = i;
			float extent = ItemExtent(item);
			if (i == 0)
				firstHalf = extent / 2;
			float center = offset + extent / 2 - firstHalf;
			Vector3 pos = item.transform.localPosition;
			if (orientation == ORIENTATION.HORIZONTAL)
				pos.x = center;
			else
				pos.y = -center;
			item.transform.localPosition = pos;
			offset += extent;
		}
		contentExtents = offset + extraEndSpacing;
		scrollPos = Mathf.Clamp01(scrollPos);
	}

	protected float ItemExtent(IUIListObject item)
	{
		float extent = 0;
		foreach (SpriteRoot sprite in item.gameObject.GetComponentsInChildren<SpriteRoot>(true))
			extent = Mathf.Max(extent, orientation == ORIENTATION.HORIZONTAL ? sprite.width : sprite.height);
		return extent;
	}

	protected IUIListObject NearestItem()
	{
		IUIListObject nearest = null;
		float best = float.MaxValue;
		float target = scrollPos * UnviewableArea;
		foreach (IUIListObject item in items)
		{
			Vector3 pos = item.transform.localPosition;
			float dist = Mathf.Abs((orientation == ORIENTATION.HORIZONTAL ? pos.x : -pos.y) - target);
			if (dist < best)
			{
				best = dist;
				nearest = item;
			}
		}
		return nearest;
	}

	public void ScrollListTo(float pos)
	{
		autoScrolling = false;
		scrollPos = Mathf.Clamp01(pos);
		if (slider != null)
			slider.Value = scrollPos;
	}

	public void ScrollToItem(int index, float scrollTime)
	{
		ScrollToItem(GetItem(index), scrollTime, snapEasing);
	}

	public void ScrollToItem(IUIListObject item, float scrollTime)
	{
		ScrollToItem(item, scrollTime, snapEasing);
	}

	public void ScrollToItem(int index, float scrollTime, EZAnimation.EASING_TYPE easing)
	{
		ScrollToItem(GetItem(index), scrollTime, easing);
	}

	/// <summary>
	/// Scrolls so the item stands at the start of the viewable area: at once when the time is
	/// zero, else evenly over the time.
	/// </summary>
	public void ScrollToItem(IUIListObject item, float scrollTime, EZAnimation.EASING_TYPE easing)
	{
		if (item == null)
			return;
		float unviewable = UnviewableArea;
		Vector3 pos = item.transform.localPosition;
		float target = unviewable > 0 ? (orientation == ORIENTATION.HORIZONTAL ? pos.x : -pos.y) / unviewable : 0;
		if (scrollTime <= 0)
		{
			ScrollListTo(target);
			return;
		}
		m_autoScrollStart = scrollPos;
		m_autoScrollTarget = Mathf.Clamp01(target);
		m_autoScrollTime = 0;
		m_autoScrollDuration = scrollTime;
		autoScrolling = true;
	}

	protected virtual void Update()
	{
		if (!autoScrolling)
			return;
		m_autoScrollTime += Time.deltaTime;
		float t = Mathf.Clamp01(m_autoScrollTime / m_autoScrollDuration);
		// The scroll moves evenly from start to target: the easing passed to ScrollToItem and
		// snapEasing are ignored here, unlike EZ GUI, which shapes the scroll by the chosen easing
		// curve.
		scrollPos = Mathf.Lerp(m_autoScrollStart, m_autoScrollTarget, t);
		if (slider != null)
			slider.Value = scrollPos;
		if (t >= 1)
			autoScrolling = false;
	}

	public void SetSelectedItem(int index)
	{
		SelectedItem = GetItem(index);
	}

	/// <summary>
	/// An item was clicked: it becomes the selection and the change is reported.
	/// </summary>
	public void DidSelect(IUIListObject item)
	{
		SelectedItem = item;
		m_lastClicked = item;
		if (changeDelegate != null)
			changeDelegate(this);
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.Invoke(methodToInvoke, 0);
	}

	public void PointerReleased()
	{
		// Releasing only ends the drag here. In EZ GUI a touch-scrolled list keeps coasting with
		// momentum after release, which this stub never does.
		isScrolling = false;
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate += del;
	}

	public void SliderMoved(IUIObject obj)
	{
		UISlider s = obj as UISlider;
		if (s != null)
			ScrollListTo(s.Value);
	}

	public void SliderInputDel(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
			PointerReleased();
	}

	public void UpdateCamera()
	{
	}

	public void CancelDrag()
	{
	}

	/// <summary>
	/// Dragging scrolls the list when touchScroll is on; releasing ends the scroll.
	/// </summary>
	public void OnInput(ref POINTER_INFO ptr)
	{
		if (!m_controlIsEnabled)
			return;
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG && touchScroll)
		{
			float unviewable = UnviewableArea;
			if (unviewable > 0)
			{
				isScrolling = true;
				autoScrolling = false;
				Vector3 delta = ptr.ray.origin - ptr.prevRay.origin;
				float move = orientation == ORIENTATION.HORIZONTAL ? -delta.x : delta.y;
				scrollPos = Mathf.Clamp01(scrollPos + move / unviewable);
				if (slider != null)
					slider.Value = scrollPos;
			}
		}
		else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			PointerReleased();
		}
	}
}
