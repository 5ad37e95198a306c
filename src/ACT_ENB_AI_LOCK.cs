/// <summary>
/// NONE is -1 and MAX is 0, so the table has no entries.
/// </summary>
public enum ACT_ENB_AI_LOCK : short
{
	NONE = -1,
	MAX,
}
