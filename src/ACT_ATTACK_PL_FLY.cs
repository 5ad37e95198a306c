public enum ACT_ATTACK_PL_FLY : short
{
	/// <summary>
	/// NONE is -1, so the first fly entry is 0 and serves directly as the index into the player fly
	/// table.
	/// </summary>
	NONE = -1,
	PL_EFF_ITEMGET,
	MAX,
}
