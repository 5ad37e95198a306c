using UnityEngine;

/// <summary>
/// Ticket notice record; title and msg start empty rather than null, so they can be displayed
/// before being filled.
/// </summary>
public class SIM_SpTicketInfo {
	public string title		= string.Empty;	// タイトル
	public string msg		= string.Empty;	// メッセージ
	public int	show_flg;	// 表示フラグ
	public int	type;		// チケットの種類
}
