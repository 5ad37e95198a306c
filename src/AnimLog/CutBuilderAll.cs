/*
 * Plain value holders that pair a buffer action kind and type with an integer value, for normal
 * and skill buffers.
 */
namespace AnimLog
{
	using AnimLog.Script;


	public class BufferData
	{
		public Report.BTL_BUF_ACT_KIND	m_Kind;
		public Report.BTL_BUF_TYPE		m_Type;
		public int						m_Val;
	}

	public class SklBufferData
	{
		public Report.BTL_SKL_BUF_ACT_KIND	m_Kind;
		public Report.BTL_SKL_BUF_TYPE		m_Type;
		public int							m_Val;
	}
	
}
