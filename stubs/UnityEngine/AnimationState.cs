// Stand-in for the Unity engine: AnimationState, the play state of one clip in an Animation.
namespace UnityEngine
{
	public class AnimationState
	{
		internal AnimationState( string name, AnimationClip clip )
		{
			this.name = name;
			this.clip = clip;
			speed = 1f;
		}

		public static implicit operator bool( AnimationState exists ) { return exists != null; }

		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; }
		public int layer { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public AnimationBlendMode blendMode { get; set; }
	}
}
