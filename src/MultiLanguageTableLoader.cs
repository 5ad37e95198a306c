/// <summary>
/// 言語切り替え.
/// </summary>
public class MultiLanguageTableLoader
{
	/// <summary>
	/// 指定言語のテーブルとフォントを読み込む.
	/// </summary>
	public static void LoadLanguage( MLTable.Language lang )
	{
		MLTable.Clear();
		MLTable.LoadTable( lang );
		MLFont.Load( lang );
	}

	/// <summary>
	/// フォント破棄.
	/// </summary>
	public static void ClearFont()
	{
		MLFont.Clear();
	}
}
