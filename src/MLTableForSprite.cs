using System.Reflection;

/// <summary>
/// スプライト用テキスト翻訳.
/// </summary>
public class MLTableForSprite
{
	/// <summary>
	/// The text is the name of an MLSymbol; its string is returned, or an empty string when no
	/// symbol has that name.
	/// </summary>
	public static string Translate( string text )
	{
		FieldInfo field = typeof(MLSymbol).GetField( text, BindingFlags.Public | BindingFlags.Static );
		if( field == null || field.FieldType != typeof(ushort) ) {
			return string.Empty;
		}
		return MLTable.GetString( (ushort)field.GetValue( null ) );
	}
}
