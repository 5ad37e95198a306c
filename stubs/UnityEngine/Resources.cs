// Stand-in for the Unity engine: Resources, the game's built-in assets. Only text assets are written:
// a file in the resources folder (path from UNITY_RESOURCES, else Resources/ in the working directory)
// at the path asked for, with any extension, loads as a TextAsset. Any other load returns null, as
// Unity does for a missing asset.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load( string path ) { return Load( path, typeof( Object ) ); }

		public static Object Load( string path, Type systemTypeInstance )
		{
			string root = Environment.GetEnvironmentVariable( "UNITY_RESOURCES" );
			string full = Path.Combine( string.IsNullOrEmpty( root ) ? Path.Combine( Environment.CurrentDirectory, "Resources" ) : root, path );
			string dir = Path.GetDirectoryName( full ), name = Path.GetFileName( full );
			if( !systemTypeInstance.IsAssignableFrom( typeof( TextAsset ) ) || !Directory.Exists( dir ) ) return null;
			foreach( string file in Directory.GetFiles( dir ) )
			{
				if( Path.GetFileNameWithoutExtension( file ) != name ) continue;
				TextAsset asset = new TextAsset();
				asset.name = name;
				asset.m_Bytes = File.ReadAllBytes( file );
				return asset;
			}
			return null;
		}

		public static void UnloadAsset( Object assetToUnload ) { }
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.m_IsDone = true;
			return op;
		}
	}
}
