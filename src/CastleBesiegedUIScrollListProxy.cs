/*
 * Watches a CastleBesiegedUIScrollList on the same GameObject and turns changes in its scrolling
 * flag, snapped item and nearest item into calls on another script by method name. Start records
 * the starting state. Update compares against it each frame, fires the matching callback and then
 * stores the new state.
 */
using UnityEngine;

/// <summary>
/// 	Mediates communication between UIScrollList instances and other scripts.
///		Created for ScrollList class refactoring work
/// </summary>
public class CastleBesiegedUIScrollListProxy : MonoBehaviour
{
	protected CastleBesiegedUIScrollList		ScrollList;

	public MonoBehaviour	scriptWithMethodToInvoke;
	public string			methodToInvokeOnScrollStart;
	public string			methodToInvokeOnScrollStop;
	public string			methodToInvokeOnChangedSnappeditem;
	public string			methodToInvokeOnChangedNearestitem;

	protected bool			prevScrolling;
	protected IUIListObject	prevSnapped;
	protected IUIListObject prevNearest;


	private void Start()
    {
		// Caching the initial values here keeps the first Update from reporting states that
		// already held at start.
		ScrollList		= GetComponent<CastleBesiegedUIScrollList>();
		prevScrolling	= ScrollList.IsScrolling;
		prevSnapped		= ScrollList.SnappedItem;
		prevNearest		= ScrollList.GetNearestItem();
	}

	private void Update()
	{
		if (prevScrolling != ScrollList.IsScrolling)
		{
			if (ScrollList.IsScrolling)
			{
				OnStartScrolling();
			}
			else
			{
				OnStopScrolling();
			}
		}

		prevScrolling	= ScrollList.IsScrolling;

		if (prevSnapped != ScrollList.SnappedItem)
			OnChangedSnappedItem();

		prevSnapped		= ScrollList.SnappedItem;

		// The nearest-item search runs every frame, and items are compared by reference.
		IUIListObject nearest = ScrollList.GetNearestItem();
		if (prevNearest != nearest)
			OnChangedNearestItem();

		prevNearest		= nearest;
	}

	public void OnStartScrolling()
	{
		// A null target or an empty method name turns this callback off. Otherwise the method is
		// called by name through Invoke with no delay.
		if (scriptWithMethodToInvoke != null && methodToInvokeOnScrollStart.Length > 0)
			scriptWithMethodToInvoke.Invoke(methodToInvokeOnScrollStart, 0.0f);
	}

	public void OnStopScrolling()
	{
		if (scriptWithMethodToInvoke != null && methodToInvokeOnScrollStop.Length > 0)
			scriptWithMethodToInvoke.Invoke(methodToInvokeOnScrollStop, 0.0f);
	}

	public void OnChangedSnappedItem()
	{
		if (scriptWithMethodToInvoke != null && methodToInvokeOnChangedSnappeditem.Length > 0)
			scriptWithMethodToInvoke.Invoke(methodToInvokeOnChangedSnappeditem, 0.0f);
	}

	public void OnChangedNearestItem()
	{
		if (scriptWithMethodToInvoke != null && methodToInvokeOnChangedNearestitem.Length > 0)
			scriptWithMethodToInvoke.Invoke(methodToInvokeOnChangedNearestitem, 0.0f);
	}
}
