// Stand-in for the Unity engine: LayerMask, layer names and masks (the builtin layers, then the game's as named).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly List<string> s_Names = new List<string>( new string[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" } );

		// A layer name the project settings would number gets the next free user layer (8..31) the first time it is asked for.
		public static int NameToLayer( string layerName )
		{
			int i = s_Names.IndexOf( layerName );
			if( i >= 0 && layerName.Length > 0 ) return i;
			if( s_Names.Count >= 32 || string.IsNullOrEmpty( layerName ) ) return -1;
			s_Names.Add( layerName );
			return s_Names.Count - 1;
		}
	}
}
