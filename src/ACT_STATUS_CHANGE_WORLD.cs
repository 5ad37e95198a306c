public enum ACT_STATUS_CHANGE_WORLD : int
{
	/// <summary>
	/// Indexes a character's status change timers, which follow ACT_ST_SPECIAL: TIME_STOP is STOP,
	/// MOT_STOP is STUN, MOT_SLOW is SLOW and REC_MUTEKI is MUTEKI.
	/// </summary>
	TIME_STOP = (int)ACT_ST_SPECIAL.STOP,
	MOT_STOP = (int)ACT_ST_SPECIAL.STUN,
	MOT_SLOW = (int)ACT_ST_SPECIAL.SLOW,
	REC_MUTEKI = (int)ACT_ST_SPECIAL.MUTEKI,
}
