using UnityEngine;

/// <summary>
/// Runtime buff totals with no serialization; the at and df fields are attack and defence terms,
/// and the enc fields are integer adjustments against each status-ailment attack.
/// </summary>
public class ActParamBuffData {
	public float at_buki;          // 武器攻撃力
	public float at_soubi;         // 装備攻撃力
	public float df_tate;          // 盾防御力
	public float df_soubi;         // 装備防御力
	public float phy_at_buff;      // 攻撃力
	public float phy_df_buff;      // 防御力
	public float mgc_at_buff;      // 魔法攻撃力
	public float mgc_df_buff;      // 魔法防御力
	public float cr_buff;          // CR補助値
	public float hl_buff;          // HL補助値
	public float sp_keigen;        // 行動速度減退
	public float sp_speed;         // 行動速度
	public float all_at_buff;      // 基礎攻撃力補正
	public float all_df_buff;      // 基礎防御力補正
	public float attri_buff;       // 属性ダメージ補正
	public int enc_poison;         // 毒状態異常攻撃に対する補正
	public int enc_paralysis;      // 麻痺状態異常攻撃に対する補正
	public int enc_sleep;          // 眠り状態異常攻撃に対する補正
	public int enc_freeze;         // 凍結状態異常攻撃に対する補正
	public int enc_stun;           // スタン状態異常攻撃に対する補正
	public int enc_burn;           // 火傷状態異常攻撃に対する補正
	public int armor_buff;      // アーマー補正
}
