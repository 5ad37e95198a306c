// Stand-in for the Unity engine: AudioListener, the ears of the scene (global volume kept, nothing heard).
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
	}
}
