// Stand-in for the Unity engine: Mesh, vertex data kept in memory (drawn by nothing).
namespace UnityEngine
{
	public class Mesh : Object
	{
	}
}
