public enum ACT_GUARD_FLAG : sbyte
{
	/// <summary>
	/// OFF is no guard; the three guard types differ in which guard-break flags get through
	/// (CActPlayer.IsGuardJudge).
	/// </summary>
	OFF = 0,
	GUARD_1,
	GUARD_2,
	GUARD_3,
}
