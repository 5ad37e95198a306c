/// <summary>
/// メールの文字列ID. The code gives no number for these: they follow ML_WORD's.
/// </summary>
public enum MLKey : ushort
{
	SIM_MAIL_NEW_MAIL_TOADDRESS = 3578,
	SIM_MAIL_NEW_MAIL_CC = 3579,
	SIM_MAIL_NEW_MAIL_BCC = 3580,
}
