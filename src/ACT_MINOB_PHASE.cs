// MINOB フェーズ
public enum ACT_MINOB_PHASE
{
	/// <summary>
	/// No explicit values, so PHASE_1 is 0 and PHASE_2 is 1.
	/// </summary>
	PHASE_1, 
	PHASE_2, 
}
