public enum ACT_EN_JOB : short
{
	/// <summary>
	/// NONE is -1, so the first enemy is 0 and serves directly as the index into the enemy table.
	/// </summary>
	NONE = -1,
	MAX,
}
