/*
 * Holds inspector references to a unit panel's slot objects, which UnitEditUnits uses for layout
 * and drops.
 */
using UnityEngine;

public class UnitEditUnitsScript : MonoBehaviour {
	//--------------------------------------------------------------
	//  Memberの外部変数定義
	//--------------------------------------------------------------
	public Transform LayoutsTransform;
	public GameObject CommanderLayout;
	public GameObject[] MonsterSizeLLayoutsArray;
	public GameObject[] MonsterSizeSLayoutsArray;
}
