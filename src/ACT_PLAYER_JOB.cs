public enum ACT_PLAYER_JOB : int
{
	NINJA = 3,
}
