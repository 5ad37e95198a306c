/*
 * Holds four integer shop prices, each zero until assigned.
 */
using UnityEngine;

public class ShopItemPrice {
	
	public int	build_additional_reserve;	// 建築追加予約
	public int	build_finish_immediate;		// 建築待ち時間短縮
	public int	status_reset;				// ステータスリセット
	public int	battle_return_immediate;	// 出陣待ち時間短縮
}
