using UnityEngine;

//ボスAI　モーションセット番号のテーブル
public class CActEnemyBossDataName
{
	/// <summary>
	/// Indexed by boss slot; entries repeat where two bosses share a motion set, e.g. 2450 for both
	/// Nifv retainers.
	/// </summary>
	public static ushort[] s_act_enemy_boss_data_name_tbl = {
		2443,		// ブレセール
		2444,		// ドゥルラ
		2445,		// ビアシス
		2446,		// ジュスカ
		2447,		// ラスタム
		2448,		// バルティキ
		2449,		// ミドガルズ
		2450,		// ニヴフ従者
		2450,		// ニヴフ小従者
		2443,		// ブルードラゴン従者００
		2446,		// ブルードラゴン従者０１
		2447,		// ブルードラゴン従者０２
	};
}
