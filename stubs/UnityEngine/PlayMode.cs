// Stand-in for the Unity engine: PlayMode, which other animations Play stops.
namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4,
	}
}
