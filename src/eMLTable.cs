/// <summary>
/// 単語文字列ID (the numbers in their names).
/// </summary>
public enum eMLTable : ushort
{
	Id_Word_1239 = 1239,
	Id_Word_2074 = 2074,
	Id_Word_2081 = 2081,
	Id_Word_2090 = 2090,
	Id_Word_2091 = 2091,
	Id_Word_2092 = 2092,
	Id_Word_2093 = 2093,
	Id_Word_2094 = 2094,
}
