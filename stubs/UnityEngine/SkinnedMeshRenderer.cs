// Stand-in for the Unity engine: SkinnedMeshRenderer, the renderer of a skinned mesh (draws nothing).
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
