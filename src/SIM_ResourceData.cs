/*
 * SIM_ResourceCommon holds one resource's stock and hourly increase with its bonus parts, and
 * SIM_ResourceData groups three of these with point, item and limit counts. The constructor
 * allocates the three resource objects so that CopyFrom can copy into them field by field instead
 * of swapping references, which keeps this object independent of the source after the copy.
 */
using UnityEngine;

public class SIM_ResourceCommon {
	public float	now;				// 所持
	public float	inc;				// 1時間における増加量
	public float	inc_bonus;			// 増加ボーナス
	public float	inc_bonus_cp;		// 増加ボーナス（C.P）
	public float	inc_bonus_al;		// 増加ボーナス（同盟）
	public float	inc_bonus_of;		// 増加ボーナス（ポスト）
	
	/** 
	 * コピー
	 */
	public void CopyFrom( SIM_ResourceCommon src ){
		// Copies all six floats by value; src must be non-null or the first read throws.
		now				= src.now;
		inc				= src.inc;
		inc_bonus		= src.inc_bonus;
		inc_bonus_cp	= src.inc_bonus_cp;
		inc_bonus_al	= src.inc_bonus_al;
		inc_bonus_of	= src.inc_bonus_of;
	}
}

public class SIM_ResourceData {
	public SIM_ResourceCommon	wood;					// 木材
	public SIM_ResourceCommon	stone;					// 石材
	public SIM_ResourceCommon	iron;					// 鉄
	public int			population;				// 人口
	public int			dp;						// D.P
	public int			cp;						// C.P
	public int			cp_buy;					// C.P（購入）
	public int			cp_free;				// C.P（無料）
	public int			crystal;				// クリスタル
	public int			reign_use;				// 君主の威厳所持数
	public int			reign_max;				// 君主の威厳最大数
	public int			fort_now;				// 砦Lv.
	public int			fort_max;				// 砦max
	public int			actplay_free;		// 行動力（無料）
	public int			actplay_cp;		// 行動力（購入）
	public float		shigen_max;				// 資源の上限
	public int			item_resurrect_pot;		// 蘇生の壺の所持数
	public int			item_heal_pot;			// 治療の壺の所持数
	public int			item_sp_pot;			// スタミナ回復薬の所持数
	public int			item_ticket_status_reset;		// ステータスリセットの道具券所持数
	public int			item_ticket_build_additional_reserve;	// 建築追加予約の道具券所持数
	public int			item_ticket_build_finish_immediate;		// 建築完了時間短縮の道具券所持数
	public int			item_ticket_battle_return_immediate;	// 出陣帰還時間短縮の道具券所持数
	/// <summary>
	/// Allocated with three slots; CopyFrom fills indices 0 to 2 of this array rather than taking
	/// the source's array.
	/// </summary>
	public int[]		item_area_release = new int[ 3 ];		// 開放道具所持数
	public int			commander_point;		// ポスト勢力所持数
	public int			client_wait	= -1;		// クライアント側の時間取得要求(秒単位), 0でスキップ通信

	/// <summary>
	/// Allocates the three resource objects up front because CopyFrom writes into them and would
	/// throw on null.
	/// </summary>
	public SIM_ResourceData(){
		wood		= new SIM_ResourceCommon();
		stone		= new SIM_ResourceCommon();
		iron		= new SIM_ResourceCommon();
	}
	
	/** 
	 * コピー
	 */
	public void CopyFrom( SIM_ResourceData src ){
		// Nested resources go through SIM_ResourceCommon.CopyFrom, so this object keeps its own
		// wood, stone and iron instances; src and its three resources must be non-null.
		shigen_max							= src.shigen_max;
		wood.CopyFrom( src.wood );
		stone.CopyFrom( src.stone );
		iron.CopyFrom( src.iron );
		population							= src.population;
		dp									= src.dp;
		cp									= src.cp;
		cp_buy								= src.cp_buy;
		cp_free								= src.cp_free;
		crystal								= src.crystal;
		reign_use							= src.reign_use;
		reign_max							= src.reign_max;
		fort_now							= src.fort_now;
		fort_max							= src.fort_max;
		actplay_free					= src.actplay_free;
		actplay_cp						= src.actplay_cp;
		item_resurrect_pot					= src.item_resurrect_pot;
		item_heal_pot						= src.item_heal_pot;
		item_sp_pot							= src.item_sp_pot;
		item_ticket_status_reset			= src.item_ticket_status_reset;
		item_ticket_build_additional_reserve	= src.item_ticket_build_additional_reserve;
		item_ticket_build_finish_immediate	= src.item_ticket_build_finish_immediate;
		item_ticket_battle_return_immediate	= src.item_ticket_battle_return_immediate;
		// Element-wise copy keeps this object's own array; the source array needs at least three
		// elements or indexing throws.
		for( int i = 0; i < 3; i++ ){
			item_area_release[i]			= src.item_area_release[i];
		}
		client_wait							= src.client_wait;
		commander_point						= src.commander_point;
	}
}
