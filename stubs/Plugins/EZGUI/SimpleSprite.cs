// Stand-in for the EZ GUI plugin: a sprite showing one rectangle of a texture. It keeps the texture and pixel values; nothing is drawn.
using UnityEngine;

public class SimpleSprite : SpriteRoot
{
	protected Texture m_texture;

	public void SetTexture(Texture tex)
	{
		m_texture = tex;
	}

	public void SetPixelDimensions(int x, int y)
	{
		m_pixelDimensions = new Vector2(x, y);
	}

	public void SetPixelDimensions(Vector2 size)
	{
		m_pixelDimensions = size;
	}

	public void SetLowerLeftPixel(int x, int y)
	{
		m_lowerLeftPixel = new Vector2(x, y);
	}

	public void SetLowerLeftPixel(Vector2 lowerLeft)
	{
		m_lowerLeftPixel = lowerLeft;
	}

	/// <summary>
	/// Turns the pixel rectangle into UVs of a texture of the given size.
	/// </summary>
	public void SetPixelToUV(int texWidth, int texHeight)
	{
		if (texWidth <= 0 || texHeight <= 0)
			return;
		m_uvRect = new Rect(m_lowerLeftPixel.x / texWidth, 1.0f - m_lowerLeftPixel.y / texHeight, m_pixelDimensions.x / texWidth, m_pixelDimensions.y / texHeight);
	}

	public void UpdateUVs()
	{
	}
}
