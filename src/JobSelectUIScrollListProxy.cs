/*
 * Polls a JobSelectUIScrollList on the same GameObject every frame and turns changes in its state
 * into calls to named methods on another script. Start records the starting scrolling flag,
 * snapped item and nearest item. Update compares each of these with the stored value, fires the
 * matching handler on a change, and then stores the new value. Each handler calls
 * MonoBehaviour.Invoke with zero delay, using the configured method name.
 */
using UnityEngine;

[AddComponentMenu("")]
public class JobSelectUIScrollListProxy : MonoBehaviour
{
	protected JobSelectUIScrollList ScrollList;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvokeOnScrollStart;
	public string methodToInvokeOnScrollStop;
	public string methodToInvokeOnChangedSnappeditem;
	public string methodToInvokeOnChangedNearestitem;
	
	protected bool prevScrolling;
	protected IUIListObject prevSnapped;
	protected IUIListObject prevNearest;

	// Use this for initialization
	void Start()
	{
		// The scroll list must be on the same GameObject, because Update reads it every frame.
		ScrollList = GetComponent<JobSelectUIScrollList>();

		prevScrolling = ScrollList.IsScrolling;
		prevSnapped = ScrollList.SnappedItem;
		prevNearest = ScrollList.GetNearestItem();
	}
	
	// Update is called once per frame
	void Update()
	{
		// Only a change in the scrolling flag fires a callback, so a list that keeps scrolling
		// reports start once.
		if(prevScrolling != ScrollList.IsScrolling)
		{
			if(ScrollList.IsScrolling)
				OnStartScrolling();
			else
				OnStopScrolling();
		}
		prevScrolling = ScrollList.IsScrolling;

		// Items are compared by reference, so only a different object counts as a change.
		if(prevSnapped != ScrollList.SnappedItem)
			OnChangedSnappedItem();
		prevSnapped = ScrollList.SnappedItem;

		// The nearest item is computed once and reused for both the comparison and the stored
		// value.
		IUIListObject nearest = ScrollList.GetNearestItem();
		if(prevNearest != nearest)
			OnChangedNearestItem();
		prevNearest = nearest;
	}
	
	public void OnStartScrolling()
	{
		// An empty method name turns that callback off.
		if(scriptWithMethodToInvoke != null && methodToInvokeOnScrollStart.Length > 0)
			scriptWithMethodToInvoke.Invoke(methodToInvokeOnScrollStart, 0.0f);
	}
	public void OnStopScrolling()
	{
		if(scriptWithMethodToInvoke != null && methodToInvokeOnScrollStop.Length > 0)
			scriptWithMethodToInvoke.Invoke(methodToInvokeOnScrollStop, 0.0f);
	}
	public void OnChangedSnappedItem()
	{
		if(scriptWithMethodToInvoke != null && methodToInvokeOnChangedSnappeditem.Length > 0)
			scriptWithMethodToInvoke.Invoke(methodToInvokeOnChangedSnappeditem, 0.0f);
	}
	public void OnChangedNearestItem()
	{
		if(scriptWithMethodToInvoke != null && methodToInvokeOnChangedNearestitem.Length > 0)
			scriptWithMethodToInvoke.Invoke(methodToInvokeOnChangedNearestitem, 0.0f);
	}
}
