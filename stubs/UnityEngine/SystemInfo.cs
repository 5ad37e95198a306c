// Stand-in for the Unity engine: SystemInfo, figures of the machine.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static int systemMemorySize { get { return (int)( System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / ( 1024 * 1024 ) ); } }
	}
}
