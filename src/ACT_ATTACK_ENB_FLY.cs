public enum ACT_ATTACK_ENB_FLY : short
{
	/// <summary>
	/// NONE is -1, so the first boss fly entry is 0 and serves directly as the index into the boss
	/// fly table.
	/// </summary>
	NONE = -1,
	MAX,
}
