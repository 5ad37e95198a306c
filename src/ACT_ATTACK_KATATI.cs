public enum ACT_ATTACK_KATATI : sbyte
{
	/// <summary>
	/// Compared by number with ACT_ATTACK_COLI_TYPE, the type of ActAttackHitData.katati. Both
	/// name the round shape: CalcAttackColi runs its sphere test for ENSYU, the debug draw a sphere for COLI.
	/// </summary>
	COLI = (sbyte)ACT_ATTACK_COLI_TYPE.CIRCLE,		// 球
	ENSYU = (sbyte)ACT_ATTACK_COLI_TYPE.CIRCLE,
}
