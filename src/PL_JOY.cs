public enum PL_JOY : int
{
	/// <summary>
	/// Stick directions, set in the same pad table as ACT_PAD's directions.
	/// </summary>
	U = ACT_PAD.UP,
	D = ACT_PAD.DOWN,
	L = ACT_PAD.LEFT,
	R = ACT_PAD.RIGHT,
}
