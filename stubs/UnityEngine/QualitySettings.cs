// Stand-in for the Unity engine: QualitySettings, the player's quality level (kept, nothing drawn).
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}
