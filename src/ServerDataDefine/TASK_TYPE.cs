namespace ServerDataDefine
{
	/// <summary>
	/// 部隊タスク種別 (SimUnitTaskView の enemy_array は 3 に揃えられる)
	/// </summary>
	public enum TASK_TYPE
	{
		FAST_RETURN				= 1,	// 帰還
		HELP_FRIEND				= 2,	// 援軍
		ENEMY_AREA_INVASION		= 3,	// 敵の侵攻
	}
}
