using UnityEngine;

/// <summary>
/// monster is preallocated and never null at first, while array starts null. Callers must check
/// array before using it.
/// </summary>
public class StSeq_OPENING_PACK
{
	/// <summary>
	/// 景品タイプ
    /// </summary>
	public int			prize_type;
	
	/// <summary>
    /// 景品ID
    /// </summary>
	public int			prize_id;
	
	/// <summary>
    /// 育成用モンスターid
    /// </summary>
	public long			add_u_id;
		
	/// <summary>
    /// モンスター詳細
    /// </summary>
	public SIM_Monster	monster;
	
	/// <summary>
    /// 詳細
    /// </summary>
	public SIM_ShopPackGachaExec.Element[] array;
	
	/// <summary>
	/// Only monster is allocated; array is left null on purpose until the contents arrive.
	/// </summary>
	public StSeq_OPENING_PACK()
	{
		monster = new SIM_Monster();
		array = null;
	}
}

public class StSeqResponse_OPENING_PACK : CIResponse
{
	public StSeq_OPENING_PACK m_data;
	
	public StSeqResponse_OPENING_PACK() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
		m_data = new StSeq_OPENING_PACK();
	}
}
