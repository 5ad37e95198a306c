using UnityEngine;

// Webレスポンスデータ格納クラス
public class SIM_UserProfileSetting {
	/// <summary>
	/// Each field holds the int sent by the server; the settings screen treats any non-zero value
	/// as on.
	/// </summary>
	public int is_visible_town;		// 所属国欄の公開
	public int is_visible_lang;		// 言語・地域欄の公開
	public int is_direct_present;	// プレゼントの受け取り制限
};
