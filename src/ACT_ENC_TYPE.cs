/// <summary>
/// NONE is -1, so BAR is 0 and MAX counts one type.
/// </summary>
public enum ACT_ENC_TYPE : short
{
	NONE = -1,
	BAR,
	MAX,
}
