using UnityEngine;
using Xunit;

public class TextTests
{
	class Bookmark : BookmarkInput
	{
		public string Lay( string text ) { return ProcessText( text ); }
	}

	[Fact]
	public void ChosenLanguageTableLoadsAndReadsById()
	{
		EngineHost.Reset();
		new GameObject( "GlobalScript" ).AddComponent<ResourceManager>();
		ServerComWork.UserPrefs.SetLanguage( MLTable.Language.Korean );
		MLTable.Clear();
		Assert.Equal( MLTable.Language.Korean, MLTable.GetLanguage() );

		MultiLanguageTableLoader.LoadLanguage( MLTable.Language.Japanese );
		Assert.Equal( MLTable.Language.Japanese, MLTable.GetLanguage() );
		// No table asset is written: every id reads as an empty string.
		Assert.Equal( string.Empty, MLTable.GetString( (ushort)eMLTable.Id_Word_1239 ) );
	}

	[Fact]
	public void IdTheTableLacksReadsEmpty()
	{
		MLTable.Clear();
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
