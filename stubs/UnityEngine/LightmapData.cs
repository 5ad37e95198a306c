// Stand-in for the Unity engine: LightmapData, the lightmap textures of a scene.
namespace UnityEngine
{
	public sealed class LightmapData
	{
	}
}
