// Stand-in for the Unity engine: AndroidJavaClass, a Java class on Android (no Java side here).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass( string className ) : base( className ) { }
	}
}
