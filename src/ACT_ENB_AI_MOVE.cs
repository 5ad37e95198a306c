/// <summary>
/// With NONE at -1 and MAX at 0, no moves are declared.
/// </summary>
public enum ACT_ENB_AI_MOVE : short
{
	NONE = -1,
	MAX,
}
