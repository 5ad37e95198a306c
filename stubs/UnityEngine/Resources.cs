// Stand-in for the Unity engine: Resources, the game's built-in assets. None are written, so Load
// returns null as Unity does for a missing asset.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load( string path ) { return null; }
		public static Object Load( string path, Type systemTypeInstance ) { return null; }
		public static void UnloadAsset( Object assetToUnload ) { }
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.m_IsDone = true;
			return op;
		}
	}
}
