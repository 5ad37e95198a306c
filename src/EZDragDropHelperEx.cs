using UnityEngine;

/// <summary>
/// 拠点ユニット編成 UIボタン用 ドラッグ＆ドロップ用クラス
/// </summary>
public class EZDragDropHelperEx : EZDragDropHelper 
{
	/// <summary>
	/// ドラッグ＆ドロップを再開する
	/// </summary>
	public void Restart(bool cancel)
	{
		// Sets the drag flag first so CancelDrag acts even while paused; the cancel flag is not
		// used.
		isDragging = true;
		CancelDrag();
	}

	/// <summary>
	/// ドラッグ＆ドロップを一時停止する
	/// </summary>
	public void Pause()
	{
		// フラグオフにするだけでOK
		isDragging = false;
	}
}
