/*
 * Hands out fixed-size cells of a shared font texture and draws text into them. Create sets the
 * area and cell size. CreateCore builds a row-major grid of cells once. AddText then takes the
 * next cell from GetRect.
 */
using UnityEngine;

public class SharedSystemFont2Script : SharedSystemFontBaseScript
{
	#region VARIABLE
	public Vector2 m_SpriteSize;

	private int m_RectListCounter;
	#endregion

	// コンストラクタ.
	public SharedSystemFont2Script() {}

	// 生成(共通)
	protected override void CreateCore()
	{
		base.CreateCore();
		// The grid is built only while the list is empty, so a later Create keeps the first grid.
		if(m_RectList.Count == 0){
			// A 256x128 area with 64x64 sprites gives rowCount 4 and columnCount 2, which is eight
			// cells, the second at (64, 0).
			int rowCount = (int)(m_TextAreaSizeX / m_SpriteSize.x);
			int columnCount = (int)(m_TextAreaSizeY / m_SpriteSize.y);
			for(int j=0; j<columnCount; ++j){
				float y = m_SpriteSize.y * j;
				for(int i=0; i<rowCount; ++i){
					float x = m_SpriteSize.x * i;
					m_RectList.Add(new Rect(x, y, m_SpriteSize.x, m_SpriteSize.y));
				}
			}
			m_RectListCounter = 0;
		}
	}

	// 生成
	public void Create(int textAreaSizeX, int textAreaSizeY, Vector2 spriteSize)
	{
		// When the area is narrower than the given sprite width it becomes a square of that
		// width.
		if(textAreaSizeX < spriteSize.x){
			textAreaSizeX = (int)spriteSize.x;
			textAreaSizeY = textAreaSizeX;
		}
		m_TextAreaSizeX = textAreaSizeX;
		m_TextAreaSizeY = textAreaSizeY;
		m_SpriteSize = spriteSize;
		CreateCore();
	}

	// 文字追加
	public Rect AddText(string text, Color color)
	{
		return AddText(text, color, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, SimpleSpriteSystemFont.FontStyle.None);
	}
	public Rect AddText(string text, Color color, FontRenderTexture.EAlign align)
	{
		return AddText(text, color, align, SimpleSpriteSystemFont.FontStyle.None);
	}
	public Rect AddText(string text, Color color, FontRenderTexture.EAlign align, SimpleSpriteSystemFont.FontStyle fontStyle)
	{
		Rect rect = GetRect();
		SetText(rect, text, color, align, fontStyle);
		return rect;
	}

	// 矩形取得
	public Rect GetRect()
	{
		// Once every cell is handed out, later calls return the first cell again.
		if(m_RectListCounter < m_RectList.Count){
			return m_RectList[m_RectListCounter++];
		}
		return m_RectList[0];
	}
}
