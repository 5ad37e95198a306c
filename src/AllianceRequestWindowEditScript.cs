using UnityEngine;

/// <summary>
/// アライアンスリクエストウィンドウ編集.
/// </summary>
[AddComponentMenu("")]
public class AllianceRequestWindowEditScript : AllianceWindowBaseScript
{
	/// <summary>
	/// コメント編集.
	/// </summary>
	public SystemTextFieldScript m_EditComment;
	/// <summary>
	/// 説明テキスト.
	/// </summary>
	public SimpleSpriteSystemFont m_Text;
}
