/*
 * A drawing step for SharedSystemFontScript: Order places it in the list, one delegate draws at a
 * pen position and the other returns the pen advance.
 */
using System;
using UnityEngine;

public class TextDataUnit
{
	#region VARIABLE
	public int Order;
	public Action<SimpleSpriteSystemFont, Vector2> DrawTextDelegate;
	public Func<Vector2> GetNextDrawPositionDelegate;
	#endregion

	public TextDataUnit(int order, Action<SimpleSpriteSystemFont, Vector2> drawTextDelegate, Func<Vector2> getNextDrawPositionDelegate)
	{
		Order = order;
		DrawTextDelegate = drawTextDelegate;
		GetNextDrawPositionDelegate = getNextDrawPositionDelegate;
	}
}
