public enum ACT_EXIST : sbyte
{
	/// <summary>
	/// NONE (0) is not placed. TRUE is the same value as ON.
	/// </summary>
	NONE = 0,
	ON,		// 存在
	NOW,		// 出現中
	DEAD_WAIT,		// 死亡待ち
	END,		// 終了
	TRUE = ON,
}
