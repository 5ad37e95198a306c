public enum ACT_KAISOU : int
{
	/// <summary>
	/// MAX equals ActDef.ACT_KAISOU_MAX (7) floors.
	/// </summary>
	KAISOU_1 = 0,
	KAISOU_2,
	KAISOU_3,
	KAISOU_4,
	KAISOU_5,
	KAISOU_6,
	KAISOU_7,
	MAX,
}
