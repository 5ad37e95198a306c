public enum ACT_MOTION_CHANGE : int
{
	/// <summary>
	/// Indexes a character's status change timers, which follow ACT_ST_SPECIAL: a stopped character
	/// is not pushed.
	/// </summary>
	PUSH = (int)ACT_ST_SPECIAL.STOP,
}
