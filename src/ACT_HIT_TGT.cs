public enum ACT_HIT_TGT : sbyte
{
	/// <summary>
	/// The values agree with ACT_ATTACK_HIT_TARGET, which ActMain compares by number.
	/// </summary>
	ENEMY = 0,
	PLAYER,
	LOCK_PLAYER,
	LOCK_ENEMY,
	LONG,
	SHORT,
}
