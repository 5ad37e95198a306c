public enum ACT_PL_STATUS_KIND : int
{
	/// <summary>
	/// NUM (10) is the length of the status tolerance tables: one entry per status of ACT_STATUS.
	/// </summary>
	NUM = 10,
}
