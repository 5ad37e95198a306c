/*
 * Action that hands an item id and position to the stage once, in ExecuteFirst, with no completion
 * callback.
 */
using UnityEngine;

public class SkitActionItem : SkitAction
{
	private int m_ItemId;
	private int m_Position;

	public SkitActionItem (int itemId, int position)
	{
		m_ItemId = itemId;
		m_Position = position;
	}

	protected override void ExecuteFirst ()
	{
		Stage.PushItem (m_ItemId, m_Position);
	}
}
