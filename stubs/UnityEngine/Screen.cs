// Stand-in for the Unity engine: Screen, the size of a phone screen in landscape (no window is opened).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}
}
