using UnityEngine;

/// <summary>
/// 言語別フォント. The font of a language is the asset "Font/" + the language's name, from the
/// Font bundle that LoadAssetSequence keeps until this has run.
/// </summary>
public class MLFont
{
	protected static Object m_font = null;

	/// <summary>
	/// フォント読み込み.
	/// </summary>
	public static void Load( MLTable.Language lang )
	{
		m_font = ResourceManager.Load( "Font/" + lang.ToString() );
	}

	/// <summary>
	/// フォント破棄.
	/// </summary>
	public static void Clear()
	{
		m_font = null;
	}
}
