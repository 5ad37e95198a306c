// Stand-in for the Unity engine: TextAsset, a text or binary file asset.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];

		public string text { get { return System.Text.Encoding.UTF8.GetString( m_Bytes ); } }
		public byte[] bytes { get { return m_Bytes; } }
	}
}
