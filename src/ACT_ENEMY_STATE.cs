public enum ACT_ENEMY_STATE : sbyte
{
	NONE = 0,
	APPEAR_WAIT,		// 出現待ち
	NOW,		// 出現中
}
