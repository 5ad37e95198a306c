// Stand-in for the Unity engine: LightmapSettings, the scene's lightmaps (kept, not drawn).
namespace UnityEngine
{
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}
}
