// Stand-in for the Unity engine: GUIText, screen text that keeps its text and settings (drawn by nothing).
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public Vector2 pixelOffset { get; set; }
		public TextAnchor anchor { get; set; }

		internal override void CopyStateTo( Component clone )
		{
			base.CopyStateTo( clone );
			GUIText g = (GUIText)clone;
			g.text = text; g.pixelOffset = pixelOffset; g.anchor = anchor;
		}
	}
}
