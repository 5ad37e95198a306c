/*
 * Writes values as text to a UTF-8 file, each followed by a comma, so TextReader can read them
 * back in the same order. Smaller integer types are written as int, and floats use the invariant
 * culture.
 */
using System.Text;

public class TextWriter
{
	private System.IO.StreamWriter m_stream;
	
	public TextWriter(string filename)
	{
		// Passing false as the second argument overwrites an existing file instead of appending to
		// it.
		m_stream = new System.IO.StreamWriter(filename, false, System.Text.Encoding.UTF8);
	}

	public void Close()
	{
		if (m_stream != null)
		{
			m_stream.Close();
			m_stream = null;
		}
	}

	public void WriteByte(byte val)
	{
		m_stream.Write((int)val);
		WriteCannma();
	}
	public void WriteSByte(sbyte val)
	{
		m_stream.Write((int)val);
		WriteCannma();
	}
	public void WriteInt16(short val)
	{
		m_stream.Write((int)val);
		WriteCannma();
	}
	public void WriteUInt16(ushort val)
	{
		m_stream.Write((int)val);
		WriteCannma();
	}
	public void WriteInt32(int val)
	{
		m_stream.Write(val);
		WriteCannma();
	}
	public void WriteFloat(float val)
	{
		m_stream.Write(val.ToString(System.Globalization.CultureInfo.InvariantCulture));
		WriteCannma();
	}
	public void WriteString(string val)
	{
		m_stream.Write(val);
		WriteCannma();
	}
	public void WriteCannma()
	{
		m_stream.Write(",");
	}
}
