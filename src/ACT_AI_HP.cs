public enum ACT_AI_HP
{
	/// <summary>
	/// OK is 0, the default value; MAX equals HP_END, which is 6.
	/// </summary>
	OK,
	HP_100,
	HP_75,
	HP_50,
	HP_25,
	HP_10,
	HP_END,
	MAX = HP_END,
	/// <summary>
	/// LESS01 is another name of HP_75: HP has dropped below the first step.
	/// </summary>
	LESS01 = HP_75,
}
