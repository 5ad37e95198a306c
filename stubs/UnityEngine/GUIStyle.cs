// Stand-in for the Unity engine: GUIStyle, the look of immediate-mode GUI controls (drawn by nothing).
namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyle() { }

		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}
}
