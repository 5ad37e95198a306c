using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 多言語テキストテーブル.
/// The table of a language is the text asset "MLTable/" + the language's name, one entry a line:
/// the id, a tab, then the text. An id the table lacks, or any id while no table is loaded, reads
/// as an empty string.
/// </summary>
public class MLTable
{
	/// <summary>
	/// The game's language ids: the server receives them as numbers and ServerComWork indexes its
	/// prefix and locale tables with them (AppGlobal.GetSystem2GameDefLanguage gives the same).
	/// </summary>
	public enum Language
	{
		Japanese	= 0,
		English		= 1,
		Chinese		= 2,
		Taiwan		= 3,
		Korean		= 4,
		French		= 5,
		Deustch		= 6,
		Spanish		= 7,
		Portugal	= 8,
	}

	/// <summary>
	/// 文字列ID. DATA_ ids are the numbers in their names; the code gives no number for the others.
	/// </summary>
	public class ID
	{
		public const ushort DATA_1924	= 1924;
		public const ushort DATA_1925	= 1925;
		public const ushort DATA_1926	= 1926;
		public const ushort DATA_1927	= 1927;
		public const ushort DATA_1928	= 1928;
		public const ushort DATA_1929	= 1929;
		public const ushort DATA_1930	= 1930;
		public const ushort DATA_1931	= 1931;
		public const ushort DATA_1932	= 1932;
		public const ushort DATA_1933	= 1933;
		public const ushort TOPPAGE_52	= 3500;
		public const ushort JOIN_95		= 3501;
	}

	private static readonly string TABLE_PATH = "MLTable/";

	protected static Dictionary<int, string>		m_table		= new Dictionary<int, string>();
	protected static bool						m_loaded	= false;
	protected static Language					m_language	= Language.English;

	/// <summary>
	/// 現在の言語. Until a table is loaded: the language saved in the user prefs, else the
	/// device's.
	/// </summary>
	public static Language GetLanguage()
	{
		if( m_loaded ) {
			return m_language;
		}
		Language lang = ServerComWork.UserPrefs.GetLanguage();
		if( (int)lang < 0 ) {
			lang = (Language)AppGlobal.GetSystem2GameDefLanguage();
		}
		return lang;
	}

	/// <summary>
	/// テーブル読み込み.
	/// </summary>
	public static void LoadTable( Language lang )
	{
		m_table.Clear();
		m_language	= lang;
		m_loaded	= true;

		TextAsset asset = ResourceManager.Load( TABLE_PATH + lang.ToString(), typeof(TextAsset) ) as TextAsset;
		if( asset == null ) {
			return;
		}
		foreach( string line in asset.text.Split( '\n' ) ) {
			int tab = line.IndexOf( '\t' );
			int id;
			if( tab > 0 && int.TryParse( line.Substring( 0, tab ), out id ) ) {
				m_table[ id ] = line.Substring( tab + 1 ).TrimEnd( '\r' );
			}
		}
	}

	/// <summary>
	/// テーブル破棄.
	/// </summary>
	public static void Clear()
	{
		m_table.Clear();
		m_loaded = false;
	}

	/// <summary>
	/// 文字列取得.
	/// </summary>
	public static string GetString( int id )
	{
		string str;
		if( m_table.TryGetValue( id, out str ) ) {
			return str;
		}
		return string.Empty;
	}
}
