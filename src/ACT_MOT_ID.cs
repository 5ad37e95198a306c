public enum ACT_MOT_ID : short
{
	/// <summary>
	/// NONE is -1, so the first motion is 0 and indexes the motion name table.
	/// </summary>
	NONE = -1,
	MAX,
}
