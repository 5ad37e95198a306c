public enum ACT_FLY_TYPE : sbyte
{
	NONE = 0,
}
