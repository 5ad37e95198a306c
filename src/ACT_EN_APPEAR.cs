public enum ACT_EN_APPEAR : sbyte
{
	/// <summary>
	/// START (0) places the enemy at the start of the stage; every other pattern leaves it waiting
	/// to appear.
	/// </summary>
	START = 0,		// 開始時
	WAIT,		// 待機
	ENEMY,		// 敵全滅後
	SHOUKAN,		// 召喚
	MIMIC,		// ミミック
	MAX,
}
