/// <summary>
/// 状態異常名の文字列ID (effect_name_ + the effect's number). The code gives no id for these: they follow ML_SH's.
/// </summary>
public enum ML_WORD : ushort
{
	effect_name_1 = 3572,
	effect_name_3 = 3573,
	effect_name_4 = 3574,
	effect_name_5 = 3575,
	effect_name_7 = 3576,
	effect_name_9 = 3577,
}
