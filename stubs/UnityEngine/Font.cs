// Stand-in for the Unity engine: Font, a font asset (no glyphs here).
namespace UnityEngine
{
	public class Font : Object
	{
		public Material material { get; set; }
	}
}
