public enum ACT_PLAYER_JOB : int
{
	/// <summary>
	/// The job numbers of ActplayJobDef, which the server gives as actplay_job_id.
	/// </summary>
	NINJA = ActplayJobDef.NINJA,
}
