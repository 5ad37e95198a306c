/// <summary>
/// NONE is 0, the sbyte default; BOSS_ARI is the only other value.
/// </summary>
public enum ACT_ENSHUTU_CAMERA : sbyte
{
	NONE = 0,
	BOSS_ARI,		// ボスあり
}
