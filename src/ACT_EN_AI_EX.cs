/// <summary>
/// NONE is -1 and MAX is 0, so no extended AI entries are declared.
/// </summary>
public enum ACT_EN_AI_EX : short
{
	NONE = -1,
	MAX,
}
