public enum ACT_EQUIP_ABILITY : int
{
	/// <summary>
	/// Indexes a slot's ability table of ACT_ABILITY.NUM entries.
	/// </summary>
	DRAIN = 0,
}
