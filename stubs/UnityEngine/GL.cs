// Stand-in for the Unity engine: GL, low-level drawing (draws nothing).
namespace UnityEngine
{
	public static class GL
	{
		public const int LINES = 1;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void LoadProjectionMatrix( Matrix4x4 mat ) { }
		public static void Begin( int mode ) { }
		public static void End() { }
		public static void Color( Color c ) { }
		public static void Vertex3( float x, float y, float z ) { }
	}
}
