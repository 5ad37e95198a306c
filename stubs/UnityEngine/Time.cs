// Stand-in for the Unity engine: Time, the clock the player loop keeps.
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_Time;
		internal static float s_DeltaTime;
		internal static int s_FrameCount;
		internal static float s_FixedTime;
		internal static System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		/// <summary>
		/// Counts from when this class is first initialised, not from player start as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }
		internal const float s_FixedDeltaTime = 0.02f;
		internal const float s_MaximumDeltaTime = 0.333333343f;
	}
}
