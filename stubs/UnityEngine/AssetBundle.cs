// Stand-in for the Unity engine: AssetBundle, a pack of assets (none are written, so it finds nothing).
namespace UnityEngine
{
	public class AssetBundle : Object
	{
		public Object Load( string name, System.Type type ) { return null; }
		public void Unload( bool unloadAllLoadedObjects ) { m_Destroyed = true; }
	}
}
