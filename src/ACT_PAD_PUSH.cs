public enum ACT_PAD_PUSH : int
{
	/// <summary>
	/// Debug control keys of an enemy, read in the same pad table as ACT_PAD's buttons.
	/// </summary>
	ON = (int)ACT_PAD.BTN_A1,
	KYORI = (int)ACT_PAD.BTN_A2,
	IDX_PLUS = (int)ACT_PAD.BTN_A3,
	IDX_MINUS = (int)ACT_PAD.BTN_A4,
}
