/*
 * Finds room for a width-by-height rectangle in the shared texture by stepping a grid of that
 * size, row by row, and taking the first free cell.
 */
using UnityEngine;

public partial class CardTextureDatabaseScript
{
	/// <summary>
	/// 共有テクスチャの空き領域から矩形を作る（見つからなければfalse）
	/// </summary>
	private bool createRect(out Rect rect, int width, int height)
	{
		for (int y = 0; y + height <= s_TextureHeight; y += height)
		{
			for (int x = 0; x + width <= s_TextureWidth; x += width)
			{
				bool used = false;
				foreach (Rect r in m_NameRectDictionary.Values)
				{
					// Strict overlap test: a used rect that ends exactly at x or y does not block
					// this cell.
					if (x < r.xMax && r.xMin < x + width && y < r.yMax && r.yMin < y + height)
					{
						used = true;
						break;
					}
				}
				if (!used)
				{
					rect = new Rect(x, y, width, height);
					return true;
				}
			}
		}
		rect = new Rect(0, 0, 0, 0);
		return false;
	}
}
