public enum ACT_EN_FAMILY : sbyte
{
	/// <summary>
	/// NONE is -1, so each family from 0 up indexes the killer bonus table; PLAYER is the last of
	/// its ACT_KILL_TYPE.NUM (9) entries.
	/// </summary>
	NONE = -1,
	PLAYER = 8,
	MAX,
}
