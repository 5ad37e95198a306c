/// <summary>
/// ステータス表示の文字列ID. The code gives no number for these: they follow ML's.
/// </summary>
public class ML_SH
{
	public const ushort user_show_exp_cap = 3563;
	public const ushort user_show_str_hp = 3564;
	public const ushort user_show_str_sp = 3565;
	public const ushort user_show_str_atk = 3566;
	public const ushort user_show_str_def = 3567;
	public const ushort user_show_str_mdef = 3568;
	public const ushort user_show_str_spd = 3569;
	public const ushort user_show_str_cri = 3570;
	public const ushort user_show_misc_none = 3571;
}
