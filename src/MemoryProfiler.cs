/*
 * Keeps the managed heap size from the last Execute call and the largest size seen so far, through
 * one shared instance that is created eagerly.
 */
using UnityEngine;

public class MemoryProfiler
{
	//
	//	シングルトン。
	//
	MemoryProfiler()
	{}
	/// <summary>
	/// Created in the static initializer; the constructor is private, so GetInstance always returns
	/// this one object.
	/// </summary>
	private static MemoryProfiler m_cInst = new MemoryProfiler();
	public  static MemoryProfiler GetInstance()
	{
		return ( m_cInst );
	}
	
	long m_iMemory;				//使っているメモリーの量。
	long m_iMaxUseMemory;		//使用している最大容量。
	/*=======================================================*/
	/// <summary>
	/// Memory取得
	/// </summary>
	/// <value>現在確保されているメモリ値.</value>
	/*=======================================================*/
	public long Memory
	{
		get{ return ( m_iMemory ); }
	}
	/*=======================================================*/
	/// <summary>
	/// 使用可能な最大メモリ取得
	/// </summary>
	/// <value>使用可能な最大メモリ.</value>
	/*=======================================================*/
	public long MaxUseMemory
	{
		get{ return ( m_iMaxUseMemory ); }
	}

	/*=======================================================*/
	/// <summary>
	/// Memory計測
	/// </summary>
	/// <value>計測する.</value>
	/*=======================================================*/
	public void Execute()
	{
		// GetTotalMemory(false) reads the size without forcing a collection, so the value can
		// include garbage not yet collected.
		m_iMemory	= System.GC.GetTotalMemory( false );
		// The peak only grows. It starts at zero, so the first Execute sets it to the first
		// reading.
		if( m_iMaxUseMemory < m_iMemory )  m_iMaxUseMemory = m_iMemory;
	}
}
