public enum ACT_AT_DAMAGE : sbyte
{
	/// <summary>
	/// Compared by number with ActAttackHitData.at_damage_type (ACT_AT_DAMAGE_TYPE): NORMAL is
	/// PHYSICAL and RECOVER is KAIHUKU.
	/// </summary>
	NORMAL = (sbyte)ACT_AT_DAMAGE_TYPE.PHYSICAL,
	RECOVER = (sbyte)ACT_AT_DAMAGE_TYPE.KAIHUKU,
}
