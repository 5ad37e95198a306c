public enum ACT_EX_PLAY_STATE : sbyte
{
	NONE = 0,
	PLAY,		// 実行中
	END,		// 終了
}
