/// <summary>
/// NONE is -1 and MAX is 0, so no entries lie between them.
/// </summary>
public enum ACT_ENB_AI_EX : short
{
	NONE = -1,
	MAX,
}
