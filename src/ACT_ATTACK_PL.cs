public enum ACT_ATTACK_PL : short
{
	/// <summary>
	/// NONE is -1, so the first attack is 0 and serves directly as the index into the player attack
	/// table.
	/// </summary>
	NONE = -1,
	PL_HEAL_STONE1,
	MAX,
}
