// Stand-in for the Unity engine: AsyncOperation, a level load that ends at the end of the frame.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;

		public bool isDone { get { return m_IsDone; } }
	}
}
