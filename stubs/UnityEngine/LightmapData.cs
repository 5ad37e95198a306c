// Stand-in for the Unity engine: LightmapData, the lightmap textures of a scene.
namespace UnityEngine
{
	public sealed class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
		public Texture2D lightmapNear { get; set; }
	}
}
