public enum ACT_PL_CHARA : int
{
	/// <summary>
	/// One entry per player slot, so MAX equals ActDef.ACT_PLAYER_MAX (4).
	/// </summary>
	PL_1 = 0,
	PL_2,
	PL_3,
	PL_4,
	MAX,
}
