// Stand-in for the Unity engine: SystemInfo, figures of the machine.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static int systemMemorySize { get { return (int)( System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / ( 1024 * 1024 ) ); } }
		public static string deviceUniqueIdentifier { get { return System.Environment.MachineName; } }
		public static string deviceModel { get { return "PC"; } }
		public static string operatingSystem { get { return System.Environment.OSVersion.ToString(); } }
	}
}
