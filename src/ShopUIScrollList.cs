/*
 * Extends UIScrollList with scrolling flags and a search for the item nearest the current scroll
 * position.
 */
using System;
using UnityEngine;

[AddComponentMenu("")]
public class ShopUIScrollList : UIScrollList {
	public bool IsScrollingAuto { get{ return isScrolling || autoScrolling; } }
	public bool IsScrolling { get{ return isScrolling; } }


	public IUIListObject GetNearestItem() {
		return GetNearestItem_Inner();
	}

	/// <summary>
	/// Estimates a start index from scrollPos in 0..1, compares that item with the next one, then
	/// walks in the better direction while the distance keeps shrinking. Distance is the absolute
	/// value of scrollPos plus or minus localPosition divided by UnviewableArea, with the sign set
	/// by direction. Example: 5 items at 0.6 start at (5-1)*0.6 = 2.4, truncated to 2. Positions at
	/// or past either end return the first or last item; an empty list or a NaN position returns
	/// null.
	/// </summary>
	protected IUIListObject GetNearestItem_Inner()
	{
		float delta1 = 100000000f;
		float _delta;
		IUIListObject _result = null;
		IUIListObject _subordinate = null;
		int subordinatePlus = 1;		// 当たっていたものの隣が近かった
	
		if(items.Count < 1 || float.IsNaN(scrollPos)) return null;

		float scrollPosition = scrollPos;
		if( scrollPosition < 1 && scrollPosition > 0 ) {
		
			int index = (int)Mathf.Clamp( ( items.Count - 1 ) * scrollPosition, 0, items.Count - 1 );

			if( orientation == ORIENTATION.HORIZONTAL ) {
				float is1st = direction == DIRECTION.TtoB_LtoR ? -1f : +1f;

				_result = items[index];
				delta1= Mathf.Abs( scrollPosition + is1st * _result.transform.localPosition.x / UnviewableArea );

				// どちらが近いのか走査
				if( index + subordinatePlus < items.Count ) {
					_subordinate = items[index + subordinatePlus];
					_delta = Mathf.Abs(scrollPosition + is1st * _subordinate.transform.localPosition.x / UnviewableArea);
					if(_delta < delta1){
						delta1 = _delta;
						_result = _subordinate;
						index += subordinatePlus;
					}else{
						subordinatePlus = -1;
					}
				}else{
					subordinatePlus = -1;
				}
				
				// The walk stops at the first item that is not closer, which assumes distance
				// keeps rising away from the nearest item.
				for( int i = index + subordinatePlus; i > -1 && i < items.Count; i+=subordinatePlus ) {
					_delta = Mathf.Abs(scrollPosition + is1st * items[i].transform.localPosition.x / UnviewableArea);
					if(_delta < delta1){
						delta1  = _delta;
						_result = items[i];
					}else{
						break;
					}
				}
				return _result;
			}

			// VERTICAL
			float is2nd = direction == DIRECTION.TtoB_LtoR ? +1f : -1f;
			_result = items[index];
			delta1= Mathf.Abs( scrollPosition + is2nd * _result.transform.localPosition.y /UnviewableArea );
			if( index + subordinatePlus < items.Count ) {
				_subordinate = items[index + subordinatePlus];
				_delta = Mathf.Abs(scrollPosition + is2nd * _subordinate.transform.localPosition.y / UnviewableArea);
				if(_delta < delta1){
					delta1  = _delta;
					_result = _subordinate;
					index += subordinatePlus;
				}else{
					subordinatePlus = -1;
				}
			}else{
				subordinatePlus = -1;
			}
			
			for( int i = index + subordinatePlus; i > -1 && i < items.Count; i+=subordinatePlus ) {
				_delta = Mathf.Abs(scrollPosition + is2nd * items[i].transform.localPosition.y / UnviewableArea);
				if(_delta < delta1){
					delta1  = _delta;
					_result = items[i];
				}else{
					break;
				}
			}
			return _result;
		} else if( scrollPosition >= 1 ) {
			return items[items.Count - 1];
		} else if( scrollPosition <= 0 ) {
			return items[0];
		}

		return null;
	}
}
