public enum ACT_ENB_JOB : short
{
	/// <summary>
	/// NONE is -1, so the first boss is 0 and serves directly as the index into the boss table.
	/// </summary>
	NONE = -1,
	MINOB,		// ミノブ
	GLIZM,
	RED_D,
	BLUED,
	DARKD,
	TITAN,
	GREDM,
	DULLA,
	DUFAC,
	DARKR,
	MINOR,
	GLIZR,
	MAX,
}
