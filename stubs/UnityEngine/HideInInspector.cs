// Stand-in for the Unity engine: HideInInspector, hides a field from the editor (no effect here).
using System;

namespace UnityEngine
{
	public sealed class HideInInspector : Attribute
	{
	}
}
