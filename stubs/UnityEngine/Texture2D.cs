// Stand-in for the Unity engine: Texture2D, an image whose pixels are kept in memory.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public Texture2D( int width, int height ) : this( width, height, TextureFormat.ARGB32, true ) { }

		public Texture2D( int width, int height, TextureFormat format, bool mipmap )
		{
			base.width = width;
			base.height = height;
			this.format = format;
			m_Pixels = new Color[width * height];
		}

		public TextureFormat format { get; private set; }

		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		public void SetPixels( Color[] colors ) { if( colors.Length == m_Pixels.Length ) m_Pixels = (Color[])colors.Clone(); }
		public void SetPixels( int x, int y, int blockWidth, int blockHeight, Color[] colors )
		{
			for( int j = 0; j < blockHeight; j++ )
			{
				for( int i = 0; i < blockWidth; i++ ) SetPixel( x + i, y + j, colors[j * blockWidth + i] );
			}
		}
		public Color GetPixel( int x, int y ) { return m_Pixels[Mathf.Clamp( y, 0, height - 1 ) * width + Mathf.Clamp( x, 0, width - 1 )]; }
		public void SetPixel( int x, int y, Color color ) { if( x >= 0 && y >= 0 && x < width && y < height ) m_Pixels[y * width + x] = color; }
		public void Apply() { }
		public void Apply( bool updateMipmaps ) { }
		public bool LoadImage( byte[] data ) { return false; }
	}
}
