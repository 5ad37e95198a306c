using System.IO;
using UnityEngine;
using Xunit;

public class TextTests
{
	class Bookmark : BookmarkInput
	{
		public string Lay( string text ) { return ProcessText( text ); }
	}

	// Writes a language table where the engine stand-in's Resources.Load reads "MLTable/<language>".
	internal static void WriteTable( MLTable.Language lang, params string[] lines )
	{
		Directory.CreateDirectory( "Resources/MLTable" );
		File.WriteAllLines( "Resources/MLTable/" + lang + ".txt", lines );
	}

	[Fact]
	public void ChosenLanguageTableLoadsAndReadsById()
	{
		EngineHost.Reset();
		new GameObject( "GlobalScript" ).AddComponent<ResourceManager>();
		ServerComWork.UserPrefs.SetLanguage( MLTable.Language.Korean );
		MLTable.Clear();
		Assert.Equal( MLTable.Language.Korean, MLTable.GetLanguage() );

		WriteTable( MLTable.Language.Japanese, "1239\tLv [Lv_01]" );
		MultiLanguageTableLoader.LoadLanguage( MLTable.Language.Japanese );
		Assert.Equal( MLTable.Language.Japanese, MLTable.GetLanguage() );
		Assert.Equal( "Lv [Lv_01]", MLTable.GetString( (ushort)eMLTable.Id_Word_1239 ) );
		// An id the table lacks, or a name that is no symbol, reads as an empty string.
		Assert.Equal( string.Empty, MLTable.GetString( ML.String.REPORT_TITLE_ALL ) );
		Assert.Equal( string.Empty, MLTableForSprite.Translate( "BUTTON_TRADE" ) );
	}

	[Fact]
	public void TextIsLaidIntoItsLineByWidth()
	{
		EngineHost.Reset();
		Bookmark b = new GameObject( "Bookmark" ).AddComponent<Bookmark>();
		// Wide characters count 2: twelve of them fit in 25, the thirteenth is cut; the second line goes.
		Assert.Equal( new string( '\u3042', 12 ), b.Lay( new string( '\u3042', 13 ) + "\nsecond" ) );
		Assert.Equal( "abc", b.Lay( "abc\nsecond" ) );
	}

	[Fact]
	public void HtmlFragmentBecomesTheGamesText()
	{
		string html = HTMLUtility.ProcessNewLine( "a&lt;b&gt;<br>c&amp;d<BR>e\\nf" );
		Assert.Equal( "a<b>\nc&d\ne\nf", HTMLUtility.RestoreHTMLSPCharacter( html ) );
	}

	[Fact]
	public void HtmlEscapingRoundTripsAnAmpersandBeforeAnEntity()
	{
		string text = "&lt; \"x\"";
		Assert.Equal( text, HTMLUtility.RestoreHTMLSPCharacter( HTMLUtility.ProcessHTMLSPCharacter( text ) ) );
	}
}
