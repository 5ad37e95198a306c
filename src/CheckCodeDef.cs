// チェックコード定義
public class CheckCodeDef
{
	/// <summary>
	/// Plain static strings, so code elsewhere can reassign them; CHECK_CODE_FOR_UNITY equals
	/// BuildTime.LORMENIA_BUNDLE_VERSION.
	/// </summary>
	public static string CHECK_CODE_BEFORE = "1.4.0.0";
	public static string CHECK_CODE_FOR_UNITY = "1.4.1.0";
}
