// Stand-in for the Unity engine: Application, levels, quitting and the player's settings.
namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get { return EngineHost.s_LoadedLevelName; } }
		public static bool isLoadingLevel { get { return EngineHost.IsLoadingLevel(); } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		// The language of the machine's culture, as Unity reads the system's.
		public static SystemLanguage systemLanguage
		{
			get
			{
				// Only these seven languages are mapped here; any other, such as Italian or
				// Russian, gives Unknown, while Unity names it.
				switch( System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName )
				{
				case "ja": return SystemLanguage.Japanese;
				case "en": return SystemLanguage.English;
				case "fr": return SystemLanguage.French;
				case "de": return SystemLanguage.German;
				case "es": return SystemLanguage.Spanish;
				case "ko": return SystemLanguage.Korean;
				case "zh": return SystemLanguage.Chinese;
				default: return SystemLanguage.Unknown;
				}
			}
		}

		public static void LoadLevel( string name ) { EngineHost.LoadLevel( name, false ); }
		public static void LoadLevelAdditive( string name ) { EngineHost.LoadLevel( name, true ); }
		public static AsyncOperation LoadLevelAdditiveAsync( string levelName ) { return EngineHost.LoadLevel( levelName, true ); }

		public static void Quit() { EngineHost.s_Quit = true; }
	}
}
