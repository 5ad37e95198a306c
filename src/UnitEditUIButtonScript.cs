/*
 * Installs its own EZDragDropHelperEx before base Awake runs, so that Restart and Pause can
 * forward to that helper; both do nothing if the helper is of another type.
 */
using UnityEngine;

/// <summary>
/// 拠点ユニット編成 UI用ボタン
/// </summary>
public class UnitEditUIButtonScript : UIButton 
{
	protected override void Awake()
	{
		dragDropHelper = new EZDragDropHelperEx();

		base.Awake();
	}

	/// <summary>
	/// ドラッグ＆ドロップ処理を再開
	/// </summary>
	public void Restart(bool cancel)
	{
		EZDragDropHelperEx helper = dragDropHelper as EZDragDropHelperEx;
		if(helper != null)
		{
			helper.Restart(cancel);
		}
	}

	/// <summary>
	/// ドラッグ＆ドロップ処理を一時停止
	/// </summary>
	public void Pause()
	{
		EZDragDropHelperEx helper = dragDropHelper as EZDragDropHelperEx;
		if(helper != null)
		{
			helper.Pause();
		}
	}
}
