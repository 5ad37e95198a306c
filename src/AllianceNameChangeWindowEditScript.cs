using UnityEngine;

/// <summary>
/// アライアンス名称変更ウィンドウ編集.
/// </summary>
[AddComponentMenu("")]
public class AllianceNameChangeWindowEditScript : AllianceWindowBaseScript
{
	/// <summary>
	/// 名称編集.
	/// </summary>
	public SystemTextFieldScript m_EditComment;

	// Use this for initialization
	private void Start ()
	{
		if (m_EditComment != null)
		{
			m_EditComment.SetValueChangedDelegate(EZValueChangedDelegate);
		}
	}

	/// <summary>
	/// 文字数制限処理.
	/// </summary>
	/// <param name="inputcomment">挿入文字列.</param>
	/// <returns>処理された文字列.</returns>
	private string ProcessComment(string inputcomment)
	{
		int total = 0; // 文字の合計数
		char[] text_array = inputcomment.ToCharArray();
		
		int count = 0;
		for(; count < text_array.Length; count++)
		{	// 全部の文字をチェック
			int new_total = total;
			// Wide characters count as 2 and all others as 1, with a limit of 12. For example, six
			// wide characters or twelve narrow ones fit.
			if (EasternAsianWidth.IsWide(text_array[count]))
			{	// 全角
				new_total += 2;
			}
			else
			{	// 半角
				new_total += 1;
			}
			
			// The character that would pass the limit is dropped, along with everything after it.
			if (new_total > 12)
			{	// 上限を越えたら終了
				break;
			}
			
			// 確定
			total = new_total;
		}
		
		string result = new string(text_array, 0, count); // 文字数制限したコメントを切り出して、文字列として繋げる
		
		return result;
	}

	/// <summary>
	/// テキストボックス編集した時の前処理.
	/// </summary>
	private void EZValueChangedDelegate()
	{
		// The text is trimmed again on every change, so pasted text is cut as well.
		m_EditComment.Text = ProcessComment(m_EditComment.Text);
	}
}
