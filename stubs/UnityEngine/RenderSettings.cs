// Stand-in for the Unity engine: RenderSettings, the scene's fog and ambient settings (kept, not drawn).
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}
}
