// Stand-in for the Unity engine: Caching, the asset-bundle cache (always ready; holds nothing).
namespace UnityEngine
{
	public static class Caching
	{
		public static bool ready { get { return true; } }
		public static long maximumAvailableDiskSpace { get; set; } = 4L * 1024 * 1024 * 1024;
		public static bool CleanCache() { return true; }
	}
}
