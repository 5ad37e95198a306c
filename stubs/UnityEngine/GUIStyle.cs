// Stand-in for the Unity engine: GUIStyle, the look of immediate-mode GUI controls (drawn by nothing).
namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle( GUIStyle other )
		{
			normal.textColor = other.normal.textColor;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
		}

		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
	}
}
