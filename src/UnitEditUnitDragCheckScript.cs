/*
 * Tracks which unit panel under this transform is at the front, and turns drags of that panel's
 * button into up, down or cancel steps for every panel. A button release calls MoveRequest, which
 * arms m_MoveRequestFlag. LateUpdate then reads the front panel's button offset and sets one move
 * flag, and the next Update passes the matching request to each child panel along with its new
 * visibility. Setup must first collect the child UnitEditUnitDragMoveScript components in child
 * order. MoveUpRequest and MoveDownRequest start a step directly, without a drag.
 */
using System;
using UnityEngine;

/// <summary>
/// お手入れユニット欄のドラッグ移動スクリプト
/// </summary>
public class UnitEditUnitDragCheckScript : MonoBehaviour {
	//--------------------------------------------------------------
	//  Propertyの定義
	//--------------------------------------------------------------
	/// <summary>
	/// 一番上に表示されているユニット番号
	/// </summary>
	public int UnitIndex {
		get;
		set;
	}

	//--------------------------------------------------------------
	//  Memberのインスタンス定義
	//--------------------------------------------------------------
	public float m_MoveRange = 1.0f;

	//--------------------------------------------------------------
	//  フラグ系Memberの外部変数定義
	//--------------------------------------------------------------
	private bool m_MoveUpFlag = false;
	private bool m_MoveDownFlag = false;
	private bool m_MoveCancelFlag = false;
	/// <summary>
	/// Stays set until LateUpdate sees an offset beyond m_MoveRange on an axis, so a release with a
	/// small offset is checked again on every later frame.
	/// </summary>
	private bool m_MoveRequestFlag = false;

	//--------------------------------------------------------------
	//  Memberの外部変数定義
	//--------------------------------------------------------------
	private UnitEditUnitDragMoveScript[] m_UnitDragMoveArray;

	//--------------------------------------------------------------
	//  Monoビヘイビア
	//--------------------------------------------------------------
	private void Awake() {
		// 初期化
		UnitIndex = 0;
	}
	
	private void Start() {
	    // 選択されたユニットを反映
		SetCurrentUnitImmediate(UnitEditApplicationScript.RequestUnitIndex);
	}
		
	private void Update() {
		// Nothing can move until Setup has built the panel array.
		if (m_UnitDragMoveArray == null) {
			return;
		}

		// Only one flag is handled per frame, in the order up, down, cancel; a flag set in
		// LateUpdate is consumed by the next frame's Update.
		if (m_MoveUpFlag) {
			// 一番上のGameObjectを最下部に、以外はその上のGameObjectを最下部に移動
			for (int i = 0; i < m_UnitDragMoveArray.Length; ++i) {
				UnitEditUnitDragMoveScript script = m_UnitDragMoveArray[i];
				// UnitIndex was already changed when the flag was set, so panels from the new
				// front index through the next UnitDisplayNum indices end visible and the rest end
				// hidden.
				script.SetMoveUpRequest(UnitIndex <= i && i < UnitIndex + UnitEditCommonDefine.UnitDisplayInfo.UnitDisplayNum);
			}

			// フラグを下ろす
			m_MoveUpFlag = false;
		}
		else if (m_MoveDownFlag) {
			// 最下部のGameObjectを最上部に、以外はその下のGameObjectを最上部に移動
			for (int i = 0; i < m_UnitDragMoveArray.Length; ++i) {
				UnitEditUnitDragMoveScript script = m_UnitDragMoveArray[i];
				script.SetMoveDownRequest(UnitIndex <= i && i < UnitIndex + UnitEditCommonDefine.UnitDisplayInfo.UnitDisplayNum);
			}

			// フラグを下ろす
			m_MoveDownFlag = false;
		}
		else if (m_MoveCancelFlag) {
			// キャンセルを指示
			for (int i = 0; i < m_UnitDragMoveArray.Length; ++i) {
				UnitEditUnitDragMoveScript script = m_UnitDragMoveArray[i];
				script.SetMoveCancelRequest(UnitIndex <= i && i < UnitIndex + UnitEditCommonDefine.UnitDisplayInfo.UnitDisplayNum);
			}

			// フラグを下ろす
			m_MoveCancelFlag = false;
		}
	}

	private void LateUpdate() {
		if (m_MoveRequestFlag) {
			UnitEditUnitDragMoveScript script = m_UnitDragMoveArray[UnitIndex];
			// Waits until the front panel has finished its current step, that is, until its frame
			// counter is back at 0.
			if (!script.IsMoving()) {
				// リミッターでボタンの座標を定位置に戻す
				Vector2 limitPosition = unitMoveLmit(script.ButtonGameObject);
				
				// Example with m_MoveRange 1: a button dragged to (0, 3, 0) yields y 3 > 1, so the
				// stack steps up, or cancels if it is already at the last panel.
				if (limitPosition.y > m_MoveRange) {
					// 上に移動可能かどうか調べる
					int childCount = transform.GetChildCount();
					// With the eight panels made by UnitEditUnits.InstantiateUnit, the front index
					// can rise to 7 at most.
					if (UnitIndex < childCount - 1) {
						// 移動可能の場合はON
						++UnitIndex;
						m_MoveUpFlag = true;
					}
					else {
						// 移動不可能の場合はキャンセルのみを行う
						m_MoveCancelFlag = true;
					}
					
					// リクエストフラグを下ろす
					m_MoveRequestFlag = false;
				}
				else if (limitPosition.y < -m_MoveRange) {
					// 下に移動可能かどうか調べる
					if (UnitIndex > 0) {
						// 移動可能の場合はON
						--UnitIndex;
						m_MoveDownFlag = true;
					}
					else {
						// 移動不可能の場合はキャンセルのみを行う
						m_MoveCancelFlag = true;
					}
					
					// リクエストフラグを下ろす
					m_MoveRequestFlag = false;
				}
				else if (limitPosition.x > m_MoveRange || limitPosition.x < -m_MoveRange) {
					// X方向の移動量が移動可能量に達した場合は移動をキャンセル
					m_MoveCancelFlag = true;
					
					// リクエストフラグを下ろす
					m_MoveRequestFlag = false;
				}
			}
		}
	}
		
	//--------------------------------------------------------------
	//  通常メソッド
	//--------------------------------------------------------------
	public void SetCurrentUnitImmediate(int index) {
		// A negative diff means the target index is higher, so the panels take up steps; a
		// positive diff means down steps. If diff is non-zero, the array must already have been
		// filled by Setup.
		int diff = UnitIndex - index;
		int absDiff = Math.Abs(diff);
		if (diff < 0) { //下からきた
			for (int i = 0; i < absDiff; ++i) {
				for (int j = 0; j < m_UnitDragMoveArray.Length; ++j) {
					UnitEditUnitDragMoveScript script = m_UnitDragMoveArray[j];
					// UnitIndex is not updated until after the loops. Every step therefore offsets
					// it by the steps taken to decide which panels are visible.
					script.SetMoveUpImmediate(UnitIndex + i + 1 <= j && j < UnitIndex + i + 1 + UnitEditCommonDefine.UnitDisplayInfo.UnitDisplayNum);	
				}	
			}
		}
		else if (diff > 0) {//上からきた
			for (int i = 0; i < absDiff; ++i) {
				for (int j = 0; j < m_UnitDragMoveArray.Length; ++j) {
					UnitEditUnitDragMoveScript script = m_UnitDragMoveArray[j];
					// Mirror of the up loop: each down step lowers the front index by one more
					// before the visible window is computed.
					script.SetMoveDownImmediate(UnitIndex - i - 1 <= j && j < UnitIndex - i - 1 + UnitEditCommonDefine.UnitDisplayInfo.UnitDisplayNum);	
				}	
			}
		}
		
		// The index is assigned only after every step is applied; for example, going from 0 to 2
		// runs two up steps with windows starting at 1 and then at 2.
		UnitIndex = index; 
	}

	private Vector2 unitMoveLmit(GameObject buttonGameObject) {
		Vector2 v = Vector2.zero;
		// Within the range the result is zero, so no LateUpdate branch fires and the request stays
		// armed.
		if (buttonGameObject.transform.localPosition.magnitude > m_MoveRange) {
			Vector3 position = buttonGameObject.transform.localPosition;
			v = new Vector2(position.x, position.y);

			// ボタンの座標の長さを定位置を超えないように目一杯伸ばす
			position.Normalize();
			// Sets the button's offset to exactly 2 × m_MoveRange in the same direction; the
			// returned vector keeps the offset from before this change.
			position *= m_MoveRange * 2.0f;
			buttonGameObject.transform.localPosition = position;
		}

		return v;
	}

	/// <summary>
	/// ユニット移動Up開始のリクエスト
	/// </summary>
	public bool MoveUpRequest() {
		// 最上部にいるかどうかをチェック
		int childCount = transform.GetChildCount();
		if (UnitIndex < childCount - 1) {
			++UnitIndex;
			m_MoveUpFlag = true;
			// Clears any pending drag so that LateUpdate does not also start a step from it.
			m_MoveRequestFlag = false;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// ユニット移動Down開始のリクエスト
	/// </summary>
	public bool MoveDownRequest() {
		if (UnitIndex > 0) {
			--UnitIndex;
			m_MoveDownFlag = true;
			m_MoveRequestFlag = false;
			return true;
		}

		return false;
 	}
	
	/// <summary>
	/// ユニット編成する準備完了
	/// </summary>
	public void Setup() {
		int childCount = transform.GetChildCount();
		// Array index equals sibling index, which matches the unit index when the children were
		// added in order by InstantiateUnit.
		m_UnitDragMoveArray = new UnitEditUnitDragMoveScript[childCount];
		for (int i = 0; i < childCount; ++i) {
			GameObject childGameObject = transform.GetChild(i).gameObject;
			m_UnitDragMoveArray[i] = childGameObject.GetComponent<UnitEditUnitDragMoveScript>();
		}
	}

	/// <summary>
	/// Invoked by name from each panel's button on release, as set up in
	/// UnitEditUnits.instantiateUnit.
	/// </summary>
	private void MoveRequest() {
		m_MoveRequestFlag = true;
	}
}
