// Stand-in for the Unity engine: Physics, casts into the scene. The stand-in has no physics: casts hit nothing.
namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast( Ray ray, out RaycastHit hitInfo ) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast( Ray ray, out RaycastHit hitInfo, float distance, int layerMask ) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast( Ray ray, float distance, int layerMask ) { return false; }
		public static bool SphereCast( Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask ) { hitInfo = new RaycastHit(); return false; }
	}
}
