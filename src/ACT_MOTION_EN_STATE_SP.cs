// 敵モーション ステートID SP
public enum ACT_MOTION_EN_STATE_SP
{
	/// <summary>
	/// These match the first nine ACT_MOTION_ENB_STATE_SP members in name and value.
	/// </summary>
	AI_RUN = -1000,
	AI_WALK_FRONT = -999,
	AI_WALK_BACK = -998,
	AI_WALK_LEFT = -997,
	AI_WALK_RIGHT = -996,
	AI_IDLE = -995,
	EX1 = -994,
	EX2 = -993,
	EX3 = -992,
}
