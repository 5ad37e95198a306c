// Stand-in for the Unity engine: GUILayout, laid-out immediate-mode controls; nothing is drawn or pressed.
namespace UnityEngine
{
	public static class GUILayout
	{
		/// <summary>
		/// The option records no width or height, while Unity's carries the size into the layout.
		/// </summary>
		public static GUILayoutOption Width( float width ) { return new GUILayoutOption(); }
		public static GUILayoutOption Height( float height ) { return new GUILayoutOption(); }
		public static void Label( string text, params GUILayoutOption[] options ) { }
		public static bool Button( string text, params GUILayoutOption[] options ) { return false; }
		public static void BeginArea( Rect screenRect ) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView( Vector2 scrollPosition, params GUILayoutOption[] options ) { return scrollPosition; }
		public static void EndScrollView() { }
	}
}
