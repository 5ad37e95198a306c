/// <summary>
/// 対応言語 (the language of a player as the server sends it).
/// </summary>
public class LangSupport
{
	public const int NIPPON			= 0;
	public const int AMERICAN		= 1;
	public const int LATIN_AMERICAN	= 2;
	public const int FRANCE			= 3;
	public const int ITALIA			= 4;
	public const int GERMANY		= 5;
	public const int RUSSIA			= 6;
	public const int PORTUGAL		= 7;
	public const int KOREA			= 8;
}
