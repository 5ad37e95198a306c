// Stand-in for the Unity engine: Application, levels, quitting and the player's settings.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get { return EngineHost.s_LoadedLevelName; } }
		public static int loadedLevel { get { return EngineHost.s_LoadedLevel; } }
		public static bool isLoadingLevel { get { return EngineHost.IsLoadingLevel(); } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
		public static string persistentDataPath { get { return Environment.CurrentDirectory; } }
		public static string temporaryCachePath { get { return System.IO.Path.GetTempPath(); } }
		public static string dataPath { get { return Environment.CurrentDirectory; } }
		public static string streamingAssetsPath { get { return System.IO.Path.Combine( Environment.CurrentDirectory, "StreamingAssets" ); } }

		public static void LoadLevel( string name ) { EngineHost.LoadLevel( name, false ); }
		public static void LoadLevelAdditive( string name ) { EngineHost.LoadLevel( name, true ); }
		public static AsyncOperation LoadLevelAsync( string levelName ) { return EngineHost.LoadLevel( levelName, false ); }
		public static AsyncOperation LoadLevelAdditiveAsync( string levelName ) { return EngineHost.LoadLevel( levelName, true ); }

		public static void Quit() { EngineHost.s_Quit = true; }
		public static void OpenURL( string url ) { }
	}
}
