/*
 * Shows the upper and lower arrows only when the drag check's front unit index can still move that
 * way.
 */
using UnityEngine;

public class UnitEditUnitsArrowScript : MonoBehaviour {
	//--------------------------------------------------------------
	//  Memberの外部変数定義
	//--------------------------------------------------------------
	public UnitEditUnitDragCheckScript m_UnitDragCheckScript;
	public MeshRenderer m_UpperArrow;
	public MeshRenderer m_LowerArrow;

	//--------------------------------------------------------------
	//  Monoビヘイビア
	//--------------------------------------------------------------
	private void Update() {
		int unitIndex = m_UnitDragCheckScript.UnitIndex;

	    // Index 7 is the last of the eight panels made by InstantiateUnit, and index 0 is the
	    // first.
	    m_UpperArrow.enabled = unitIndex != 7;
        m_LowerArrow.enabled = unitIndex != 0;
    }
}
