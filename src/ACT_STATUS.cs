public enum ACT_STATUS : int
{
	/// <summary>
	/// NONE is 0 and the ten statuses are 1 to 10; the per-status arrays (ACT_PL_STATUS_KIND.NUM
	/// long) are indexed by the status minus 1.
	/// </summary>
	NONE = 0,
	GIDDNESS,		// 気絶
	POISON,		// 毒
	FLINCHES,		// 怯み
	PARALYSIS,		// 麻痺
	FREEZE,		// 凍結
	SWOON,		// 昏睡
	SLEEP,		// 睡眠
	BURN,		// 火傷
	KB,		// ノックバック
	CURSE,		// 呪禁
}
