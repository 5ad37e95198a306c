// Stand-in for the Unity engine: AudioClip, a sound asset (holds no samples here).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
		public int frequency { get; set; } = 44100;
	}
}
