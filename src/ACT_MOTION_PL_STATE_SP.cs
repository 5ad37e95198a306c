/// <summary>
/// Lists motion states numbered consecutively upward from -1000, so the last member equals -986.
/// </summary>
public enum ACT_MOTION_PL_STATE_SP
{
	AI_RUN = -1000,
	AI_WALK_FRONT,
	AI_WALK_BACK,
	AI_WALK_LEFT,
	AI_WALK_RIGHT,
	AI_IDLE,
	EX1,
	EX2,
	EX3,
	AI_MARU,
	AI_BATU,
	AI_SANKAKU,
	AI_SIKAKU,
	AI_GUARD_END_1,
	AI_GUARD_END_2
}
