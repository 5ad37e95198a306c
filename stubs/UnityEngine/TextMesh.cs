// Stand-in for the Unity engine: TextMesh, 3D text that keeps its text and settings (drawn by nothing).
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public FontStyle fontStyle { get; set; }
		public float characterSize { get; set; } = 1f;
		public float lineSpacing { get; set; } = 1f;
		public bool richText { get; set; } = true;

		internal override void CopyStateTo( Component clone )
		{
			TextMesh t = (TextMesh)clone;
			t.text = text; t.font = font; t.fontStyle = fontStyle; t.characterSize = characterSize;
			t.lineSpacing = lineSpacing; t.richText = richText;
		}
	}
}
