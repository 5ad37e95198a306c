public enum ACT_ATTACK_HIT_TARGET : sbyte
{
	/// <summary>
	/// The values agree with ACT_HIT_TGT, the type of ActAttackHitData.hit_target.
	/// </summary>
	ENEMY = 0,
	PLAYER,
	LOCK_PLAYER,
	LOCK_ENEMY,
}
