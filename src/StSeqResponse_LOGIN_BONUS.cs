/*
 * Holds a login bonus calendar: a StSeq_LOGIN_BONUS with a fixed grid of cells, each cell holding
 * a fixed array of bonus entries. The constructors allocate every cell and bonus object up front,
 * so callers can fill fields by index without creating objects.
 */
using UnityEngine;

public class		StSeq_LOGIN_BONUS_CellBonus
{
	// ボーナス種類
	public int		bonus_type;
	
	// ボーナスID
	public int		bonus_id;
	
	// ボーナス名
	public string	bonus_type_name;
	
	// ボーナス対象数
	public int		bonus_num;
}

public class		StSeq_LOGIN_BONUS_Cell
{
	// ログインしたか
	public bool		flag;
	
	// 日付
	public int		day;
	
	// 背景色
	public int		bg_color;
	
	// 枡のＸ座標(「ログインした日付の列」から何列目か)
	public int		x;
	
	// 枡のＹ座標(「月の開始日」から何行目か)
	public int		y;
	
	// 枡に紐づくボーナス数
    public static int	BONUS_CELL_BONUS_MAX = 5;
	
	// ボーナス内容配列
	public StSeq_LOGIN_BONUS_CellBonus[]	bonus;
	
	public StSeq_LOGIN_BONUS_Cell()
	{
		// BONUS_CELL_BONUS_MAX is a static field that is not readonly, so changing it affects only
		// cells built afterwards.
		bonus = new StSeq_LOGIN_BONUS_CellBonus[BONUS_CELL_BONUS_MAX];
		for (int i = 0; i < BONUS_CELL_BONUS_MAX; ++i)
		{
			bonus[i] = new StSeq_LOGIN_BONUS_CellBonus();
		}
	}
}

public class		StSeq_LOGIN_BONUS
{
	public static int	BONUS_CELL_X = 6;
	public static int	BONUS_CELL_Y = 4;
	/// <summary>
	/// Computed once when the type initialises: 6 × 4 gives 24 cells. With 5 bonuses per cell, each
	/// response allocates 120 bonus objects.
	/// </summary>
	public static int	BONUS_CELL_MAX = BONUS_CELL_X * BONUS_CELL_Y;
	
	// ボーナス受け取ったか
	public int		is_get_bonus;
	
	// ボーナスでもらうもの
	public string	bonus_msg;
	
	// ボーナスを配り尽くしたか
	public int		is_complete;
	
	// ボーナスを配り尽くしたメッセージ
	public string	complete_msg;
	
	// 月ボーナスの日数
	public int		day_of_stamp;
	
	// 枡情報
	public StSeq_LOGIN_BONUS_Cell[] cell;
	
	public StSeq_LOGIN_BONUS()
	{
		cell = new StSeq_LOGIN_BONUS_Cell[BONUS_CELL_MAX];
		for (int i = 0; i < BONUS_CELL_MAX; ++i)
		{
			cell[i] = new StSeq_LOGIN_BONUS_Cell();
		}
	}
}

public class StSeqResponse_LOGIN_BONUS : CIResponse
{
	public StSeq_LOGIN_BONUS m_data;
	
	public StSeqResponse_LOGIN_BONUS() : base()
	{
		res_code = (int)RESULT_ERROR.ALL_GREEN;
		error = string.Empty;
		m_data = new StSeq_LOGIN_BONUS();
	}
}
