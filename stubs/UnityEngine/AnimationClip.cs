// Stand-in for the Unity engine: AnimationClip, an animation asset (holds no curves here).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }
	}
}
