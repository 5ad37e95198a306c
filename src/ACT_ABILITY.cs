public enum ACT_ABILITY : int
{
	/// <summary>
	/// NUM (7) is the length of a slot's ability table.
	/// </summary>
	NUM = 7,
}
