/*
 * Watches a ShopUIScrollList every frame and reports four events by method name, using
 * MonoBehaviour.Invoke on a chosen script: scrolling starts, scrolling stops, the snapped item
 * changes and the nearest item changes. Start records the initial values, so no event fires for
 * the starting state. Each Update compares with the stored values and then stores the new ones. An
 * empty method name disables that event.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ShopUIScrollListProxy : MonoBehaviour {
	
	public MonoBehaviour scriptWithMethodToInvoke;

	public string methodToInvokeOnScrollStart;
	public string methodToInvokeOnScrollStop;
	
	public string methodToInvokeOnChangedSnappeditem;
	public string methodToInvokeOnChangedNearestitem;

	protected ShopUIScrollList ScrollList;
	protected bool	prevScrolling;
	protected IUIListObject	prevSnapped;
	protected IUIListObject prevNearest;

	void Start () {
		ScrollList = gameObject.GetComponent<ShopUIScrollList>();
		prevScrolling = ScrollList.IsScrolling;
		prevSnapped = ScrollList.SnappedItem;
		prevNearest = ScrollList.GetNearestItem();

	}

	void Update()
	{
		if( prevScrolling != ScrollList.IsScrolling ) { // check
			if( ScrollList.IsScrolling ) {
				OnStartScrolling();
			}else{
				OnStopScrolling();
			}
		}
		// store
		prevScrolling = ScrollList.IsScrolling;

		if( prevSnapped != ScrollList.SnappedItem) { // check
			OnChangedSnappedItem();
		}
		// store
		prevSnapped = ScrollList.SnappedItem;
		
		// The nearest item is computed once per frame and that same result is stored, so each
		// change is reported once.
		IUIListObject obj = ScrollList.GetNearestItem();
		if( prevNearest != obj ) {
			OnChangedNearestItem();
		}
		// store
		prevNearest = obj;
	}

	public void OnStartScrolling() {
		if( scriptWithMethodToInvoke != null && methodToInvokeOnScrollStart.Length > 0 )
		{
			scriptWithMethodToInvoke.Invoke( methodToInvokeOnScrollStart, 0.0f );	// 0.0f(NOT IMMEDIATE)
		}
	}

	public void OnStopScrolling() {
		if( scriptWithMethodToInvoke != null && methodToInvokeOnScrollStop.Length > 0 )
		{
			scriptWithMethodToInvoke.Invoke( methodToInvokeOnScrollStop, 0.0f );	// 0.0f(NOT IMMEDIATE)
		}
	}
	
	public void OnChangedSnappedItem() {
		if( scriptWithMethodToInvoke != null && methodToInvokeOnChangedSnappeditem.Length > 0 )
		{
			scriptWithMethodToInvoke.Invoke( methodToInvokeOnChangedSnappeditem, 0.0f );	// 0.0f(NOT IMMEDIATE)
		}
	}

	public void OnChangedNearestItem() {
		if( scriptWithMethodToInvoke != null && methodToInvokeOnChangedNearestitem.Length > 0 )
		{
			scriptWithMethodToInvoke.Invoke( methodToInvokeOnChangedNearestitem, 0.0f );	// 0.0f(NOT IMMEDIATE)
		}
	}
}
