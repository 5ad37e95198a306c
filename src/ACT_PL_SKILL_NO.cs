public enum ACT_PL_SKILL_NO : int
{
	/// <summary>
	/// BASE is the basic skill, _1 to _6 the six set skills; MAX (7) sizes the per-skill arrays of
	/// a player.
	/// </summary>
	BASE = 0,
	_1,
	_2,
	_3,
	_4,
	_5,
	_6,
	MAX,
}
