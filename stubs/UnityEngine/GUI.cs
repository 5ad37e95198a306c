// Stand-in for the Unity engine: GUI, immediate-mode controls; nothing is drawn or pressed.
namespace UnityEngine
{
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }

		public static bool Button( Rect position, string text ) { return false; }
		public static bool Button( Rect position, string text, GUIStyle style ) { return false; }
		public static bool Button( Rect position, Texture image ) { return false; }
		public static void Label( Rect position, string text ) { }
		public static void Label( Rect position, string text, GUIStyle style ) { }
		public static void Label( Rect position, Texture image ) { }
		public static void Box( Rect position, string text ) { }
		public static void Box( Rect position, string text, GUIStyle style ) { }
		public static bool Toggle( Rect position, bool value, string text ) { return value; }
		public static Vector2 BeginScrollView( Rect position, Vector2 scrollPosition, Rect viewRect ) { return scrollPosition; }
		public static void EndScrollView() { }
	}
}
