/*
 * Holds a fixed pool of four timers. The pool is created by CreateInstance or on the first
 * GetInstance and dropped by DestroyInstance. Each timer's Start records a name and a start time.
 * Each Print measures the time since the previous Print or Start and the time since Start, formats
 * both with MakeTimeString, and counts the call.
 */
using UnityEngine;

public class ProfilerScript
{
	private string	m_cName;			// 名前
	private int		m_iCnt;				// 表示回数
	private double	m_timeStart;		// ロード開始時間
	private double	m_timeNow;			// 現在時間

	/// <summary>
	/// Pool size: valid indexes for GetInstance are 0 to 3.
	/// </summary>
	private static int				c_iMax	= 4;	//!< 使用数
	private static ProfilerScript[]	s_cInst;

	/*=======================================================*/
	/// <summary>
	/// 生成
	/// </summary>
	/// <value>生成する.</value>
	/*=======================================================*/
	public static void CreateInstance()
	{
		if( s_cInst == null ) {
			s_cInst = new ProfilerScript[ c_iMax ];
			// Repeated CreateInstance calls keep the existing pool and its timers.
			for( int i=0; i<c_iMax; i++ ) s_cInst[i] = new ProfilerScript();
		}
	}
	/*=======================================================*/
	/// <summary>
	/// 破壊
	/// </summary>
	/// <value>破壊する.</value>
	/*=======================================================*/
	public static void DestroyInstance()
	{
		if( s_cInst == null ) return;
		// After this call, the next GetInstance builds a new pool of fresh timers.
		for( int i=0; i<c_iMax; i++ ) s_cInst[ i ] = null;
		s_cInst = null;
	}

	/*=======================================================*/
	/// <summary>
	/// インスタンス取得
	/// </summary>
	/// <returns>The instance.</returns>
	/// <param name="idx">Index.</param>
	/*=======================================================*/
	public static ProfilerScript GetInstance( int idx )
	{
		if( s_cInst == null ) {
			CreateInstance();
		}
		// An index outside 0 to 3 throws IndexOutOfRangeException.
		return s_cInst[ idx ];
	}
	/*=======================================================*/
	/// <summary>
	/// 開始カウント設定
	/// </summary>
	/// <param name="name">Name.</param>
	/*=======================================================*/
	public void Start( string name )
	{
		m_iCnt		= 0;		// 計測回数
		m_cName		= name;		// 名称
		// Both times start at the same moment, so the first Print's interval equals the total
		// elapsed time.
		m_timeStart	= m_timeNow = Time.realtimeSinceStartup;
	}

	/*=======================================================*/
	/// <summary>
	/// 時差取得
	/// </summary>
	/// <returns>The time string.</returns>
	/// <param name="now">Now.</param>
	/*=======================================================*/
	string MakeTimeString( double now )
	{
		string str = string.Empty;

		// 分計算（リアルタイム）
		if( now >= 60.0 ) {
			// Whole minutes come first. For example, 125.5 seconds gives "2 minutes " and then
			// "5.50 seconds ".
			str += string.Format("{0} minutes ", (int)now / 60 );
		}
		// 秒単位出力（小数点２桁まで）
		now = now % 60.0;
		// For a non-negative input the remainder is also non-negative, so the seconds part is
		// appended for any such input, even below one minute.
		if( now >= 0.0 ) {
			str += string.Format("{0,0:f2} seconds ", now );
		}
		return str;
	}
	
	/*=======================================================*/
	/// <summary>
	/// 計測時点を更新する
	/// </summary>
	/*=======================================================*/
	public void Print()
	{
		// 時差計算
		string strTimeF = MakeTimeString( Time.realtimeSinceStartup - m_timeNow  );
		// 計測時点
		m_timeNow = Time.realtimeSinceStartup;

		// 累計時間
		string strTimeT = MakeTimeString( Time.realtimeSinceStartup - m_timeStart);

		// アクセス回数
		m_iCnt++;
	}
}
