/*
 * Extends a UIScrollList so callers can read whether it is scrolling and find the item closest to
 * the current scroll position. The search turns the normalized scroll position into a starting
 * index, then walks item by item in one direction while each item's local position, scaled by
 * UnviewableArea, lies closer to that scroll position.
 */
using UnityEngine;

[AddComponentMenu("")]
public class JobSelectUIScrollList : UIScrollList
{
	public bool IsScrolling { get { return isScrolling; } }
	public IUIListObject GetNearestItem() { return GetNearestItem_Inner(); }

	protected IUIListObject GetNearestItem_Inner()
	{
		float baseDist = 100000000.0f;
		float dist;
		IUIListObject nearest = null;
		IUIListObject curItem;
		int step = 1;

		// An empty list has no nearest item, so null is returned.
		if(items.Count < 1)
			return null;

		float currentScrollPos = scrollPos;

		// At or beyond either end of the range, the first or last item is returned without
		// measuring any distances.
		if(currentScrollPos >= 1.0f || currentScrollPos <= 0.0f)
		{
			if(currentScrollPos <= 0.0f)
				return items[0];
			else
				return items[items.Count - 1];
		}
		else
		{
			// Example: with 5 items and scrollPos 0.6, (5 - 1) * 0.6 = 2.4, which truncates to
			// index 2 as the first guess.
			int scrollIdx = (int)Mathf.Clamp((items.Count - 1) * currentScrollPos, 0, (items.Count - 1));

			if(orientation == ORIENTATION.HORIZONTAL)
			{
				// The item offset divided by UnviewableArea becomes a fraction on the same scale
				// as scrollPos, and the sign makes the sum near zero for the item in view.
				float multiple = direction == DIRECTION.POSITIVE ? -1.0f : 1.0f;
				curItem = items[scrollIdx];
				nearest = curItem;
				baseDist = Mathf.Abs(currentScrollPos + (multiple * curItem.transform.localPosition.x / UnviewableArea));

				// Probing the next item picks the walk direction: forward if it is closer,
				// otherwise backward from the first guess.
				if(scrollIdx + step < items.Count)
				{
					curItem = items[scrollIdx + step];
					dist = Mathf.Abs(currentScrollPos + (multiple * curItem.transform.localPosition.x / UnviewableArea));

					if(dist < baseDist)
					{
						baseDist = dist;
						nearest = curItem;
						scrollIdx += step;
					}
					else
						step = -1;
				}
				else
					step = -1;

				int i = scrollIdx + step;
				// The walk stops at the first item that is not closer, so the result is the first
				// local minimum along that direction.
				while(i > -1 && i < items.Count)
				{
					dist = Mathf.Abs(currentScrollPos + (multiple * items[i].transform.localPosition.x / UnviewableArea));
					if(dist < baseDist)
					{
						baseDist = dist;
						nearest = items[i];
					}
					else
						break;
					i += step;
				}
				return nearest;
			}
			else
			{
				// The vertical branch repeats the horizontal search using y and the opposite sign.
				float multiple = direction == DIRECTION.POSITIVE ? 1.0f : -1.0f;
				curItem = items[scrollIdx];
				nearest = curItem;
				baseDist = Mathf.Abs(currentScrollPos + (multiple * curItem.transform.localPosition.y / UnviewableArea));

				if(scrollIdx + step < items.Count)
				{
					curItem = items[scrollIdx + step];
					dist = Mathf.Abs(currentScrollPos + (multiple * curItem.transform.localPosition.y / UnviewableArea));

					if(dist < baseDist)
					{
						baseDist = dist;
						nearest = curItem;
						scrollIdx += step;
					}
					else
						step = -1;
				}
				else
					step = -1;

				int i = scrollIdx + step;
				while(i > -1 && i < items.Count)
				{
					dist = Mathf.Abs(currentScrollPos + (multiple * items[i].transform.localPosition.y / UnviewableArea));
					if(dist < baseDist)
					{
						baseDist = dist;
						nearest = items[i];
					}
					else
						break;
					i += step;
				}
				return nearest;
			}
		}
	}
}
