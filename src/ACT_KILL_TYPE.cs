public enum ACT_KILL_TYPE : int
{
	/// <summary>
	/// NUM (9) is the length of the killer bonus table, indexed by ACT_EN_FAMILY.
	/// </summary>
	NUM = 9,
}
