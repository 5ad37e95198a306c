/// <summary>
/// 文字列IDの記号名: each a public static ushort field named after its symbol, looked up by
/// name (ActLoadData.GetMLSymbol, MLTableForSprite.Translate). The code names none of them.
/// </summary>
public class MLSymbol
{
}
