// Stand-in for the Unity engine: AudioListener, the ears of the scene (nothing heard).
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
	}
}
