// Stand-in for the Unity engine: AddComponentMenu, the editor menu a script appears under (no effect here).
using System;

namespace UnityEngine
{
	[AttributeUsage( AttributeTargets.Class )]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu( string menuName ) { }
	}
}
