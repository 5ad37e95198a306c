/// <summary>
/// Which table a boss AI's distance AI (kyori_ai_id) points into: the move sets or the lock sets.
/// </summary>
public enum ACT_ENB_AI_KYORI_TYPE : byte
{
	MOVE = 0,		// 距離移動
	LOCK,			// 距離ロック
}
