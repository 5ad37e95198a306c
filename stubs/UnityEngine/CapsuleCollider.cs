// Stand-in for the Unity engine: CapsuleCollider, a capsule shape.
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
	}
}
