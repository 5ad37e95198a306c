/// <summary>
/// NONE (0) is the default; BOSS_TITAN_LR, at 1, is the single other value.
/// </summary>
public enum ACT_EVENT_HANYOU_TYPE : sbyte
{
	NONE = 0,
	BOSS_TITAN_LR,
}
