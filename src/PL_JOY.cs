public enum PL_JOY : int
{
	/// <summary>
	/// Stick directions, set in the same pad table as ACT_PAD's directions.
	/// </summary>
	U = (int)ACT_PAD.UP,
	D = (int)ACT_PAD.DOWN,
	L = (int)ACT_PAD.LEFT,
	R = (int)ACT_PAD.RIGHT,
}
