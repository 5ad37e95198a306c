public enum ACT_EFFECT_PLAY_ENB : short
{
	/// <summary>
	/// NONE is -1, so the first entry is 0 and indexes the boss effect table.
	/// </summary>
	NONE = -1,
	MAX,
}
