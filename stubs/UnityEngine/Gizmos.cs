// Stand-in for the Unity engine: Gizmos, editor drawing aids (draw nothing).
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine( Vector3 from, Vector3 to ) { }
		public static void DrawWireSphere( Vector3 center, float radius ) { }
		public static void DrawCube( Vector3 center, Vector3 size ) { }
	}
}
