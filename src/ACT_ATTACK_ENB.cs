public enum ACT_ATTACK_ENB : short
{
	/// <summary>
	/// NONE is -1, so the first boss attack is 0 and serves directly as the index into the boss
	/// attack table.
	/// </summary>
	NONE = -1,
	MAX,
}
