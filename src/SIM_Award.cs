using UnityEngine;

/// <summary>
/// Award record; world, season, week and idx place a weekly award in order.
/// </summary>
public class SIM_Award
{
	public int		id;				// アワードID
	public string	name;			// 名前
	public string	msg_now_1;		// 説明文
	public string	msg_now_2;		// 説明文
	public int		grade;			// 段階
	public string	msg_next_1;		// 次の条件
	public string	msg_next_2;		// 次の条件
	
	public int		world;			// ワールド番号
	public int		season;			// シーズン番号
	public int		week;			// 週番号
	public int		idx;			// 週間アワード順番
	
	public int		type;			// アワードの種類
}
