/*
 * Reads a whole stream or byte buffer as text at construction, then returns comma-terminated
 * tokens in order, parsing each one as the type requested. It reads the format that TextWriter
 * writes.
 */
using System;

public class TextReader
{
	// 使い方
	// ストリームの読み込みを使って読み込んで
	// 戻って来たら、まとめてこのクラスにストリームを引き渡す。

	private int m_iPos;
	private string m_stData;

	public TextReader(System.IO.Stream stream)
	{
		System.IO.StreamReader sr = new System.IO.StreamReader(stream);
		m_stData = sr.ReadToEnd();
		// The caller's stream is closed here, so the caller cannot use it afterwards.
		stream.Close();
		m_iPos = 0;
	}
	public TextReader(byte[] buffer)
	{
		System.IO.Stream stream = new System.IO.MemoryStream(buffer);
		System.IO.StreamReader sr = new System.IO.StreamReader(stream);
		m_stData = sr.ReadToEnd();
		stream.Close();
		m_iPos = 0;
	}

	public void Close()
	{
		m_stData = null;
	}

	private string GetToken()
	{
		// Every token must end in a comma. With none left, IndexOf returns -1, the length goes
		// negative and Substring throws. For example, "12,ab," yields "12" and then "ab".
		int iEnd = m_stData.IndexOf(',', m_iPos);
		int iLen = iEnd-m_iPos;
		string stResult = m_stData.Substring(m_iPos, iLen);
		
		m_iPos = iEnd+1;
		return stResult;
	}

	public byte ReadByte()
	{
		return byte.Parse(GetToken());
	}
	public sbyte ReadSByte()
	{
		return sbyte.Parse(GetToken());
	}
	public short ReadInt16()
	{
		return short.Parse(GetToken());
	}
	public ushort ReadUInt16()
	{
		return ushort.Parse(GetToken());
	}
	public int ReadInt32()
	{
		return int.Parse(GetToken());
	}
	public float ReadFloat()
	{
		// Parses with the invariant culture, so the decimal separator is always a point whatever
		// the device culture.
		return float.Parse(GetToken(), System.Globalization.CultureInfo.InvariantCulture);
	}

	public string ReadString()
	{
		return GetToken();
	}
}
