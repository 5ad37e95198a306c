// 敵モーションB型ステートID SP
public enum ACT_MOTION_ENB_STATE_SP
{
	/// <summary>
	/// Values rise by one from -1000, so none overlap ACT_MOTION_EN's -1 to 60 range.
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
	EX4 = -991,
	EX5 = -990,
	EX6 = -989,
	EX7 = -988,
	EX8 = -987,
	EX9 = -986,
	EX10 = -985,
	/// <summary>
	/// The TITAN members exist only here, beyond the shared EX3 range.
	/// </summary>
	AI_TITAN_SIDE = -984,
	AI_TITAN_CENTER = -983,
	AI_TITAN_CHARGE = -982,
}
