// Stand-in for the Unity engine: Time, the clock the player loop keeps.
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time;
		internal static float s_DeltaTime;
		internal static float s_UnscaledTime;
		internal static int s_FrameCount;
		internal static float s_TimeScale = 1f;
		internal static float s_FixedTime;
		internal static System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static float timeSinceLevelLoad { get { return s_Time - EngineHost.s_LevelLoadTime; } }
		public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float fixedTime { get { return s_FixedTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 0.333333343f;
		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value; }
		}
	}
}
