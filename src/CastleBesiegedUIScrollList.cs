/*
 * Adds to the base scroll list a read-only scrolling flag and a search for the item closest to the
 * current scroll position. The search guesses an index from the scroll fraction and checks the
 * next item to pick a direction. It then walks that way for as long as items keep getting closer.
 */
using UnityEngine;

/// <summary>
/// Lightweight scroll list of mixed item heights or widths, either horizontal or vertical.
/// </summary>
public class CastleBesiegedUIScrollList : UIScrollList
{
	public bool IsScrolling
	{
		get{ return isScrolling; }
	}

	/// <summary>
	/// 中央に最も近いアイテムを返す
	/// </summary>
	public IUIListObject GetNearestItem()
	{
		return GetNearestItem_Inner();
	}

	/// <summary>
	/// 中央に最も近いアイテムを返す
	/// </summary>
	protected IUIListObject GetNearestItem_Inner()
	{
		float				nearest_distance	= 1e08f, item_distance;
		IUIListObject	item, item_other;
		int				index, iteratorAdd = 1, nearestIndex;
		float			curScrollPosition	= base.scrollPos;

		if (items.Count < 1)
			return null;

		// At or past either end, the first or last item is returned without measuring any
		// positions.
		if (curScrollPosition >= 1.0f || curScrollPosition <= 0.0f)
		{
			// 一番上か下に行ってたらそっちのアイテムを返す
			if (curScrollPosition <= 0.0f)
				return items[0];

			return items[items.Count - 1];
		}

		// The first guess comes from the fraction: with 24 items and scrollPos 0.5, 23 × 0.5 =
		// 11.5, which truncates to index 11.
		index		= (int)Mathf.Clamp((float)((items.Count - 1) * curScrollPosition),
										0.0f,
										(float)(items.Count - 1));
		nearestIndex = index;

		if (orientation == ORIENTATION.HORIZONTAL)
		{
			float sign = direction == DIRECTION.TtoB_LtoR ? -1f : 1f;

			item			= items[index];
			// Distance is the scroll fraction plus the item's position scaled by UnviewableArea,
			// with the sign set by direction. It reaches zero when the item's scaled position
			// cancels the scroll fraction.
			nearest_distance= Mathf.Abs(curScrollPosition + sign * item.transform.localPosition.x / UnviewableArea);

			if (index + iteratorAdd < items.Count)
			{
				item_other	= items[index + iteratorAdd];
				item_distance= Mathf.Abs(curScrollPosition + sign * item_other.transform.localPosition.x / UnviewableArea);
				if (item_distance < nearest_distance)
				{
					// 正方向が近い
					nearest_distance= item_distance;
					item			= item_other;
					index			+= iteratorAdd;
					nearestIndex	= index;	// 次の走査の起点とする
				}
				else
				{
					// 逆方向が近い
					iteratorAdd		= -1;
				}
			}
			else
			{
				iteratorAdd			= -1;
			}

			// 確実に近いアイテムを見つける
			for (index = nearestIndex + iteratorAdd; 0 <= index && index < items.Count; index += iteratorAdd)
			{
				item_distance			= Mathf.Abs(curScrollPosition + sign * items[index].transform.localPosition.x / UnviewableArea);
				if (item_distance < nearest_distance)
				{
					nearest_distance= item_distance;
					item			= items[index];
				}
				else
				{
					break;
				}
			}

			return item;
		}

		//from here vertical

		float sign2 = direction == DIRECTION.TtoB_LtoR ? 1f : -1f;

		item			= items[index];
		nearest_distance= Mathf.Abs(curScrollPosition + sign2 * item.transform.localPosition.y/UnviewableArea);

		if (index + iteratorAdd < items.Count)
		{
			item_other	= items[index + iteratorAdd];
			item_distance= Mathf.Abs(curScrollPosition + sign2 * item_other.transform.localPosition.y/UnviewableArea);
			if (item_distance < nearest_distance)
			{
				// 正方向が近い
				nearest_distance= item_distance;
				item			= item_other;
				index			+= iteratorAdd;
				nearestIndex	= index;	// 次の走査の起点とする
			}
			else
			{
				// 逆方向が近い
				iteratorAdd		= -1;
			}
		}
		else
		{
			iteratorAdd			= -1;
		}

		// 確実に近いアイテムを見つける
		for (index = nearestIndex + iteratorAdd; 0 <= index && index < items.Count; index += iteratorAdd)
		{
			item_distance			= Mathf.Abs(curScrollPosition + sign2 * items[index].transform.localPosition.y/UnviewableArea);
			if (item_distance < nearest_distance)
			{
				nearest_distance= item_distance;
				item			= items[index];
			}
			else
			{
				break;
			}
		}

		return item;
	}
}
