/// <summary>
/// 文字列ID (the numbers in their names).
/// </summary>
public enum MLID : ushort
{
	NUM565 = 565,
	NUM566 = 566,
	NUM580 = 580,
	NUM581 = 581,
}
