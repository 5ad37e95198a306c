/*
 * Moves one unit panel through the stacked display one step at a time, either over 20 Update
 * frames or at once. m_Number holds the panel's place relative to the front: 0 at the front,
 * negative behind it, and positive after it has slid out upward. Setup places the panel by its
 * index. The Set...Request methods arm a step, and Update advances and completes it; on completion
 * m_Number changes by one and the stored visibility is applied to the children. The
 * Set...Immediate methods apply a whole step and the visibility in one call.
 */
using UnityEngine;

public class UnitEditUnitDragMoveScript : MonoBehaviour {
	//--------------------------------------------------------------
	//  定数の定義
	//--------------------------------------------------------------
	private const float c_UnitToUnitMoveX = 50.0f;
	private const float c_UnitToUnitMoveY = 30.0f;
	private const float c_UnitToUnitMoveZ = 200.0f;
	private const float c_UnitToUnitScale = 0.2f;
	/// <summary>
	/// The per-frame values add up to the spacing between panels over c_MoveCount frames: 2.5 × 20
	/// = 50 in x, 10 × 20 = 200 in z, and 0.01 × 20 = 0.2 in scale.
	/// </summary>
	private const int c_MoveCount = 20;
	private const float c_MoveValueX = 2.5f;
	private const float c_MoveValueZ = 10.0f;
	private const float c_ScaleValue = 0.01f;
	
	//--------------------------------------------------------------
	//  Memberのインスタンス定義
	//--------------------------------------------------------------
	private Vector3 m_ScaleValue = new Vector3(c_ScaleValue, c_ScaleValue, c_ScaleValue);
	
	//--------------------------------------------------------------
	//  フラグ系Memberの外部変数定義
	//--------------------------------------------------------------
	private bool m_SetupInit = false;
	private bool m_NextActive = false;
	private bool m_MoveUpRequest = false;   // UP要求あり
	private bool m_MoveDownRequest = false;	// DOWN要求あり
	private bool m_MoveCancelRequest = false;	// 移動キャンセル要求あり

	//--------------------------------------------------------------
	//  Memberの外部変数定義
	//--------------------------------------------------------------
	public GameObject m_ButtonGameObject;
	/// <summary>
	/// Steps from the front: Setup gives -unitIndex; each completed up step adds one and each down
	/// step subtracts one.
	/// </summary>
	private int m_Number;
	private int m_Count;
	/// <summary>
	/// Per-frame x step, negated for a right-hand layout so that panels recede toward the opposite
	/// side.
	/// </summary>
	private float m_MoveValueX;

	//--------------------------------------------------------------
	//  Propertyの定義
	//--------------------------------------------------------------
	public GameObject ButtonGameObject {
		get {
			return m_ButtonGameObject; 
		}
	}

	//--------------------------------------------------------------
	//  Monoビヘイビア
	//--------------------------------------------------------------
	private void Awake() {
		m_MoveUpRequest = false;
		m_MoveDownRequest = false;
		m_MoveCancelRequest = false;
	}
	
	/// <summary>
	/// Toggles only the direct children; the panel's own GameObject is kept active separately by
	/// the callers.
	/// </summary>
	private void SetActiveRecursively(bool bActive) {
		for (int i = 0; i < transform.GetChildCount(); i++) {
			Transform child = transform.GetChild(i);
			if (child == null || child.gameObject == null) continue;
			child.gameObject.SetActive(bActive);
		}
	}

	private void Update() {
		// Setup only records visibility, so it is applied here on the panel's first Update.
		if (m_SetupInit) {
			m_SetupInit = false;
			SetActiveRecursively(m_NextActive);
			gameObject.SetActive(true);
		}
		
		// 各フラグ毎に更新
		if (m_MoveDownRequest) {
			// The thresholds differ (> 0 here, >= 0 for up) so that a down step from n + 1 exactly
			// reverses an up step from n. The panel at the front moves back into depth, while
			// panels above it slide down by 30 per frame, 600 in all.
			if (m_Number > 0) {
				// 移動開始
				transform.Translate(0.0f, -c_UnitToUnitMoveY, 0.0f);
			}
			else {
				transform.Translate(m_MoveValueX, 0.0f, c_MoveValueZ);
				transform.localScale -= m_ScaleValue;
			}

			// Update回数計測
			++m_Count;
		}
		if (m_MoveUpRequest) {
			// 移動開始
			if (m_Number >= 0) {
				transform.Translate(0.0f, c_UnitToUnitMoveY, 0.0f);
			}
			else {
				// Moves forward and grows one depth step; -10 per frame matches c_MoveValueZ, so
				// this reverses the down branch.
				transform.Translate(-m_MoveValueX, 0.0f, -10.0f);
				transform.localScale += m_ScaleValue;
			}

			// Update回数計測
			++m_Count;
		}
		if (m_MoveCancelRequest) {
			// Update回数計測
			++m_Count;
		}

		// Update回数が一定値に達したら
		if (m_Count >= c_MoveCount) {
			m_Count = 0;
			if (m_MoveDownRequest) {
				// フラグを下ろす
				m_MoveDownRequest = false;

				--m_Number;
			}
			if (m_MoveUpRequest) {
				// フラグを下ろす
				m_MoveUpRequest = false;

				++m_Number;
			}
			if (m_MoveCancelRequest) {
				// フラグを下ろす
				m_MoveCancelRequest = false;
			}

			SetActiveRecursively(m_NextActive);
			gameObject.SetActive(true);
		}
	}

	//--------------------------------------------------------------
	//  通常メソッド
	//--------------------------------------------------------------
	public bool IsMoveUpRequest() {
		return m_MoveUpRequest;
	}
	
	public bool IsMoveDownRequest() {
		return m_MoveDownRequest;
	}

	public bool IsMoveCancelRequest() {
		return m_MoveCancelRequest;
	}

	/// <summary>
	/// Becomes true on the first Update after a request and false again once the counter resets at
	/// 20.
	/// </summary>
	public bool IsMoving() {
		return !(m_Count == 0);
	}
	
	/// <summary>
	/// Example: unitIndex 2 with layoutRight false gives m_Number -2, a shift of (100, 0, 400), and
	/// scale 0.6; with layoutRight true the x shift is -100 and the per-frame x step is -2.5.
	/// </summary>
	public void Setup(int unitIndex, bool layoutRight, Transform unitTransform, bool nextActive) {
		m_Number = -unitIndex;
		m_MoveValueX = layoutRight ? -c_MoveValueX : c_MoveValueX;
		float offset = c_UnitToUnitMoveX * unitIndex;
		float moveValueX = layoutRight ? -offset : offset;
		unitTransform.Translate(moveValueX, 0, c_UnitToUnitMoveZ * unitIndex);
	    float scale = 1.0f - c_UnitToUnitScale * unitIndex;
		unitTransform.localScale = new Vector3(scale, scale, scale);
		m_NextActive = nextActive;
		m_SetupInit = true;
	}

	/// <summary>
	/// 上へ移動するリクエスト
	/// </summary>
 	public void SetMoveUpRequest(bool nextActive) {
		// The panel is activated first because an inactive GameObject gets no Update, which would
		// leave the request unprocessed.
		gameObject.SetActive(true);
		m_NextActive = nextActive;
		m_MoveUpRequest = true;
	}
	
	/// <summary>
	/// 下へ移動するリクエスト
	/// </summary>
	public void SetMoveDownRequest(bool nextActive) {
		gameObject.SetActive(true);
		m_NextActive = nextActive;
		m_MoveDownRequest = true;
	}
	
	/// <summary>
	/// 移動をキャンセルするリクエスト
	/// </summary>
	public void SetMoveCancelRequest(bool nextActive) {
		gameObject.SetActive(true);
		m_NextActive = nextActive;
		m_MoveCancelRequest = true;
	}
	
	public void SetMoveUpImmediate(bool nextActive) {
		if (m_Number >= 0) {
			// Multiplying by 20 applies the same total as 20 animated frames, so instant and
			// animated steps leave the panel in the same place.
			transform.Translate(0.0f, c_UnitToUnitMoveY * 20, 0.0f);
		}
		else {
			transform.Translate(-m_MoveValueX * 20, 0.0f, -10.0f * 20);
			transform.localScale += m_ScaleValue * 20;
		}
		++m_Number;
		
		SetActiveRecursively(nextActive);
		gameObject.SetActive(true);
	}

	public void SetMoveDownImmediate(bool nextActive) {
		if (m_Number > 0) {
			transform.Translate(0.0f, -c_UnitToUnitMoveY * 20, 0.0f);
		}
		else {
			transform.Translate(m_MoveValueX * 20, 0.0f, c_MoveValueZ * 20);
			transform.localScale -= m_ScaleValue * 20;
		}
		--m_Number;
		
		SetActiveRecursively(nextActive);
		gameObject.SetActive(true);
	}
}
