public enum ACT_ATTACK_ENB_HIT : short
{
	/// <summary>
	/// NONE is -1, so the first boss hit entry is 0 and serves directly as the index into the boss
	/// hit table.
	/// </summary>
	NONE = -1,
	MAX,
}
