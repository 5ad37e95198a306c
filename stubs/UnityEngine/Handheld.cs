// Stand-in for the Unity engine: Handheld, phone-only services (no movie is shown; the call returns at once).
namespace UnityEngine
{
	public static class Handheld
	{
		public static bool PlayFullScreenMovie( string path, Color bgColor, FullScreenMovieControlMode controlMode ) { return false; }
	}
}
