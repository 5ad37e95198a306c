// Stand-in for the Unity engine: CapsuleCollider, a capsule shape (centre, radius, height kept).
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;

		internal override void CopyStateTo( Component clone )
		{
			base.CopyStateTo( clone );
			CapsuleCollider c = (CapsuleCollider)clone;
			c.center = center; c.radius = radius; c.height = height;
		}
	}
}
