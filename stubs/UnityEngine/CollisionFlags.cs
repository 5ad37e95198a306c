// Stand-in for the Unity engine: CollisionFlags, which sides a CharacterController touched.
namespace UnityEngine
{
	public enum CollisionFlags
	{
		None = 0,
	}
}
