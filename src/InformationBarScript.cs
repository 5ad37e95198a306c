using UnityEngine;

/// <summary>
/// 情報バービヘイビア実装クラスです
/// 情報表示を持ち、メッセージを送信します
/// </summary>
public abstract class InformationBarScript : MonoBehaviour {

  /// <summary>
  /// 現在表示中のものが終了してから、これを表示する
  /// </summary>
  /// <param name="message">メッセージ</param>
  /// <param name="duration">消えるまでの時間</param>
  public abstract void PushMessage(string message, float duration = 1.5f);

  /// <summary>
  /// 表示中のものを上書きして削除する.
  /// </summary>
  /// <param name="message">メッセージ</param>
  /// <param name="duration">消えるまでの時間</param>
  public abstract void OverwriteMessage(string message, float duration = 1.5f);

	/// <summary>
	/// この情報バーを閉じる
	/// </summary>
	/// <param name="immediately">直ちに閉じるならばtrue</param>
  public abstract void Hide(bool immediately = false);
	
  /// <summary>
  /// 追加で表示することをせず、毎回消して表示するならばtrue
  /// </summary>
  public bool m_CloseEachtime = true;
}
