/// <summary>
/// Only NONE is declared, and its 0 is the int default.
/// </summary>
public enum ACT_EFF_ROT_TYPE : int
{
	NONE = 0,
}
