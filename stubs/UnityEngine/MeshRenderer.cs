// Stand-in for the Unity engine: MeshRenderer, the renderer of a mesh (draws nothing).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
