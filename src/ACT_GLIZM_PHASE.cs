/// <summary>
/// Only PHASE_1 is declared, at 0, which is also the int default.
/// </summary>
public enum ACT_GLIZM_PHASE : int
{
	PHASE_1 = 0,
}
