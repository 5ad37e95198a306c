public enum ACT_ELEMENT : int
{
	/// <summary>
	/// NUM (4) is the length of the element tables: one entry per element of ATK_EL.
	/// </summary>
	NUM = 4,
}
