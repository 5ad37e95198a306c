public enum ACT_FLY_FLAG : sbyte
{
	NONE = 0,
	WAIT,		// 発射待ち
	PLAY,		// 飛行中
}
