// Stand-in for the Unity engine: CharacterController, moves its transform by what Move is given (no collisions).
namespace UnityEngine
{
	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float slopeLimit { get; set; } = 45f;
		public float stepOffset { get; set; } = 0.3f;
		public bool isGrounded { get; private set; }

		public CollisionFlags Move( Vector3 motion )
		{
			transform.position += motion;
			return CollisionFlags.None;
		}

		internal override void CopyStateTo( Component clone )
		{
			base.CopyStateTo( clone );
			CharacterController c = (CharacterController)clone;
			c.center = center; c.radius = radius; c.height = height; c.slopeLimit = slopeLimit; c.stepOffset = stepOffset;
		}
	}
}
