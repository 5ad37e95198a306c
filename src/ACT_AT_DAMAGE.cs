public enum ACT_AT_DAMAGE : sbyte
{
	/// <summary>
	/// Compared by number with ActAttackHitData.at_damage_type (ACT_AT_DAMAGE_TYPE): NORMAL is
	/// PHYSICAL and RECOVER is KAIHUKU.
	/// </summary>
	NORMAL = ACT_AT_DAMAGE_TYPE.PHYSICAL,
	RECOVER = ACT_AT_DAMAGE_TYPE.KAIHUKU,
}
