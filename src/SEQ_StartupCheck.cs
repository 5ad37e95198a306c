/** スタートアップチェック SIMクラス     */
public class SEQ_StartupCheck
{
	/** メンテナンスの告知    */
	public string message = string.Empty;

	/** メンテナンス中のURL   */
	public string url = string.Empty;
	
	/** メンテナンス中のURL(フル)    */
	public string url_full = string.Empty;

	/** エラーメッセージ  */
	public string error_msg = string.Empty;

	/** 起動中か   */
	public int is_starting = 0;

	/** リダイレクトURL */
	public string redirect_url = string.Empty;

	/// <summary>
	/// Stays null when the reply omits it, unlike the string fields, which default to empty.
	/// </summary>
	public string[] maintenance_url = null;

	/** サーヴァント配布フラグ */
	public int sancon_flg;

	/** ヴァルキュリャ配布フラグ */
	public int valon_flg;

	/** 魔狼LOB １覚醒モンスター配布フラグ */
	public int kc1_flg;
}
