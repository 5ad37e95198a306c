// Stand-in for the Unity engine: GUI, immediate-mode controls; nothing is drawn or pressed.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button( Rect position, string text ) { return false; }
		public static void Label( Rect position, string text ) { }
		public static void Label( Rect position, string text, GUIStyle style ) { }
		public static void Box( Rect position, string text ) { }
		public static bool Toggle( Rect position, bool value, string text ) { return value; }
		public static Vector2 BeginScrollView( Rect position, Vector2 scrollPosition, Rect viewRect ) { return scrollPosition; }
		public static void EndScrollView() { }
	}
}
