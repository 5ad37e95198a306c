public enum ACT_EFF_PLAY_STATE : sbyte
{
	NONE = 0,
	READY,		// 再生待ち
	PLAY,		// 再生中
}
