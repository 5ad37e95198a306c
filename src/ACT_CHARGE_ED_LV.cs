public enum ACT_CHARGE_ED_LV : int
{
	/// <summary>
	/// MAX equals ActDef.ACT_CHARGE_MAX (3) charge levels.
	/// </summary>
	LV_1 = 0,
	LV_2,
	LV_3,
	MAX,
}
