using UnityEngine;

// -----------------------------------------------
// タスク（建築）
// -----------------------------------------------
public class SIM_CityTaskBuild {
	public long		id;							// ID
	/// <summary>
	/// Completion time; the unit is not fixed by this class.
	/// </summary>
	public long		tm;							// 完了時間
	public int		tx;							// マステの開始X座標(0 〜 )
	public int		ty;							// マステの開始Y座標(0 〜 )
	public int		tile;						// タイル番号(Def.TILE_XXX)
	public int		lev;						// レベル
	public int		is_exec;					// 実行フラグ
	public int		use_cp;						// 使用CP
	public int		cancel;						// キャンセルフラグ
}

// -----------------------------------------------
// タスク（撤去）
// -----------------------------------------------
public class SIM_CityTaskDestroy {
	public long		id;							// ID
	public long		tm;							// 完了時間
	public int		tx;							// マステの開始X座標(0 〜 )
	public int		ty;							// マステの開始Y座標(0 〜 )
}

// -----------------------------------------------
// タスク（作成）
// -----------------------------------------------
public class SIM_CityTaskCreate {
	public long		tm;							// 完了時間
	public int		mons_uid;					// モンスターUID
	public int		mons_id;					// モンスターID
	public int		mons_lev;					// レベル
	public int		mons_awake_exp;				// 累計覚醒経験値
	public int		mons_awake_level;			// 覚醒レベル
	public int		mons_edition_type; // 限定グラフィック種類
	public int		num;						// 作成数
}

// -----------------------------------------------
// タスク（出発）
// -----------------------------------------------
public class SIM_CityTaskSortie {
	public long		tm;							// 完了時間
	public long		id;							// ID
	public int		unit_idx;					// 部隊のインデックス
	/// <summary>
	/// Taken from the leaf ID, so it may not be a neighbouring square of the destination.
	/// </summary>
	public int		from_field_id;				// リーフIDから見ているので 隣接マスではない場合がある
	public int		x;							// 移動先X座標
	public int		y;							// 移動先Y座標
	public int		type;						// 部隊のタイプ
	public int		cancel;						// キャンセルフラグ
}

// -----------------------------------------------
// タスク（帰還）
// -----------------------------------------------
public class SIM_CityTaskReturn {
	public long		tm;							// 完了時間
	public long		id;							// id
	public int		unit_idx;					// 部隊のインデックス
	/// <summary>
	/// Taken from the leaf ID, so it may not be a neighbouring square of the destination.
	/// </summary>
	public int		from_field_id;				// リーフIDから見ているので 隣接マスではない場合がある
	public int		x;							// 移動先X座標
	public int		y;							// 移動先Y座標
	public int		type;						// 部隊のタイプ
	public int		immediate;					// 即時かどうか
}

// -----------------------------------------------
// タスク
// -----------------------------------------------
public class SIM_OtherCityTask {
	public int				field_id;
	public string			name;					// 対象の名前
	public int				type;					// 対象のタイプ
	public int				sub_type;				// 対象のたイプ
	
	public int				build_task;				// 建築タスク
	public int				create_task;			// 作成タスク
	public int				sortie_task;			// 出発タスク
	public int				return_task;			// 帰還タスク

}
