public enum ACT_ATTACK_PL_HIT : short
{
	/// <summary>
	/// NONE is -1, so the first hit entry is 0 and serves directly as the index into the player hit
	/// table.
	/// </summary>
	NONE = -1,
	MAX,
}
