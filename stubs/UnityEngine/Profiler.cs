// Stand-in for the Unity engine: Profiler, memory figures (the managed heap of this process).
namespace UnityEngine
{
	public static class Profiler
	{
		public static uint usedHeapSize { get { return (uint)System.GC.GetTotalMemory( false ); } }
	}
}
