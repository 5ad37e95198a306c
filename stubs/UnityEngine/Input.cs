// Stand-in for the Unity engine: Input, touches, keys and the mouse. No device is read: nothing is pressed,
// but for a key that the host presses for one frame (EngineHost.PressKey) and a finger that it puts down
// and lifts (EngineHost.Touch).
namespace UnityEngine
{
	public static class Input
	{
		internal static System.Collections.Generic.HashSet<string> s_KeysDown = new System.Collections.Generic.HashSet<string>();
		internal static Touch[] s_Touches = new Touch[0];

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return s_Touches; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static Touch GetTouch( int index ) { return index >= 0 && index < s_Touches.Length ? s_Touches[index] : throw new System.ArgumentException( "Index out of bounds." ); }
		public static bool GetKeyDown( KeyCode key ) { return s_KeysDown.Contains( key.ToString().ToLowerInvariant() ); }
		public static bool GetKeyDown( string name ) { return s_KeysDown.Contains( name ); }
		public static bool GetMouseButton( int button ) { return false; }
		public static bool GetMouseButtonDown( int button ) { return false; }
		public static bool GetMouseButtonUp( int button ) { return false; }
		public static float GetAxis( string axisName ) { return 0f; }
		public static void ResetInputAxes() { }
	}
}
