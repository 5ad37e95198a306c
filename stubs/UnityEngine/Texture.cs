// Stand-in for the Unity engine: Texture, an image's size and sampling settings (no pixels drawn).
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }

		public int GetNativeTextureID() { return GetHashCode(); }
	}
}
