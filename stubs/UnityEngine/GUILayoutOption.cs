// Stand-in for the Unity engine: GUILayoutOption, a size hint for a GUILayout control.
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}
}
