public enum ATK_EL : int
{
	/// <summary>
	/// NONE is 0 and the four elements are 1 to 4; the element tables (ACT_ELEMENT.NUM long) are
	/// indexed by the element minus 1.
	/// </summary>
	NONE = 0,
	FIRE,		// 炎
	AQUA,		// 水
	WIND,		// 風
	THUNDER,		// 雷
}
