public enum ACT_A_HIT : sbyte
{
	/// <summary>
	/// Compared by number with ActAttackHitData.damage_hit: NOTHING is ACT_DAMAGE_HIT.FORCE_HIT_MUTEKI,
	/// the hit that ignores invincibility.
	/// </summary>
	NOTHING = (sbyte)ACT_DAMAGE_HIT.FORCE_HIT_MUTEKI,
}
