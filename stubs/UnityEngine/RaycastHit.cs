// Stand-in for the Unity engine: RaycastHit, the result of a physics cast (the stand-in hits nothing).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}
}
