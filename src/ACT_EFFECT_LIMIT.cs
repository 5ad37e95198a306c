/// <summary>
/// NONE is -1, so SET_01 is 0 and MAX counts two sets.
/// </summary>
public enum ACT_EFFECT_LIMIT : short
{
	NONE = -1,
	SET_01,
	SET_02,
	MAX,
}
