/*
 * Makes sure this object has a UIButton, then cancels any drag of it while the linked move script
 * reports a pending move-up, move-down or cancel request. Other drag events are ignored.
 */
using UnityEngine;

/// <summary>
/// 拠点ユニット編成 ユニット用ドラッグキャンセルクラス
/// </summary>
public class UnitEditUnitDragCancelScript : MonoBehaviour
{
	public UnitEditUnitDragMoveScript m_UnitDragMoveScript;

	/// <summary>
	/// 読み込み
	/// </summary>
	void Awake()
	{
		UIButton btn = GetComponent<UIButton>();
		if (btn == null)
		{
			btn = gameObject.AddComponent<UIButton>();
		}

		btn.SetDragDropDelegate(OnEZDragDropDelegate);
	}

	/// <summary>
	/// ドラッグ＆ドロップ デリゲート
	/// </summary>
	/// <param name="parms">ドラッグ情報</param>
	private void OnEZDragDropDelegate(EZDragDropParams parms)
	{
		EZDragDropEvent evt = parms.evt;
		switch (evt)
		{
		case EZDragDropEvent.Dragging:
			if(m_UnitDragMoveScript.IsMoveUpRequest()
			|| m_UnitDragMoveScript.IsMoveDownRequest()
			|| m_UnitDragMoveScript.IsMoveCancelRequest())
			{
				parms.dragObj.CancelDrag();
			}
			break;
		}
	}
}
