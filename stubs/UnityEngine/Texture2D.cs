// Stand-in for the Unity engine: Texture2D, an image whose pixels are kept in memory.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D( int width, int height ) : this( width, height, TextureFormat.ARGB32, true ) { }

		/// <summary>
		/// Format and mipmap are ignored, and a single level of pixels is kept.
		/// </summary>
		public Texture2D( int width, int height, TextureFormat format, bool mipmap )
		{
			base.width = width;
			base.height = height;
			m_Pixels = new Color[width * height];
		}

		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		public void SetPixels( int x, int y, int blockWidth, int blockHeight, Color[] colors )
		{
			for( int j = 0; j < blockHeight; j++ )
			{
				for( int i = 0; i < blockWidth; i++ )
				{
					int px = x + i, py = y + j;
					if( px >= 0 && py >= 0 && px < width && py < height ) m_Pixels[py * width + px] = colors[j * blockWidth + i];
				}
			}
		}
		public void Apply( bool updateMipmaps ) { }
	}
}
