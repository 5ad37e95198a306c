// Stand-in for the Unity engine: BoxCollider, a box shape (centre and size kept).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override void CopyStateTo( Component clone )
		{
			base.CopyStateTo( clone );
			BoxCollider b = (BoxCollider)clone;
			b.center = center; b.size = size;
		}
	}
}
