public enum ACT_MOTION_PRIO : sbyte
{
	/// <summary>
	/// Priorities rise from LOW; DEAD is the highest.
	/// </summary>
	NONE = 0,
	LOW,
	DEAD,
}
