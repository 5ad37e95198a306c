// Stand-in for the Unity engine: Collider, the shape of an object for hits (the stand-in hits nothing).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal override void CopyStateTo( Component clone )
		{
			Collider c = (Collider)clone;
			c.enabled = enabled; c.isTrigger = isTrigger;
		}
	}
}
