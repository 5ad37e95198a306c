/// <summary>
/// PHASE_1 is the sole member, at 0, which is the int default.
/// </summary>
public enum ACT_GREDM_PHASE : int
{
	PHASE_1 = 0,
}
