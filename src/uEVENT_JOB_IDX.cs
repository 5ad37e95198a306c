/// <summary>
/// Backed by byte; 0, the default value, names no member here.
/// </summary>
public enum uEVENT_JOB_IDX : byte
{
	DEAD_ENEMY = 1,
}
