/// <summary>
/// Lock modes stored in an sbyte, from OFF = 0 to FORCE = 4; FRM defines three negative sentinels.
/// </summary>
public enum FORCE_LOCK : sbyte
{
	OFF = 0x00,
	ON,
	STOP,
	HARD_STOP,
	FORCE,
}

public enum FRM : int
{
	N = -1,
	S = -2,
	E = -3
}
