/*
 * Maps attack area numbers onto the ground objects in m_AttackGround and recolours them through
 * the parent CityFacility. CityAreaEx.GetStartEndIndex turns m_AttackArea into the first and last
 * area numbers this ground covers. Area N uses array element N minus the start. Every material
 * method returns early when the parent has no CityFacility.
 */
using UnityEngine;

public class CityGround : MonoBehaviour {

	public Vector3 m_InitializeCameraPosition;				// カメラ座標初期値
	public int m_AttackArea;								// 攻撃可能マス
	public GameObject[] m_AttackGround;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetGroundMaterial(int area_no, CityFacility.MATERIAL_TYPE type, bool all=true) {
		CityFacility facility = transform.parent.GetComponent<CityFacility>();

		if (facility == null) {						// 施設に乗っていない場合は何もしない
			return;
		}

		int start_index, end_index;

		CityAreaEx.GetStartEndIndex(m_AttackArea, out start_index, out end_index);

		// With a start of 5, area 7 recolours element 2. area_no must lie within start..end, the
		// range IsValidArea checks.
		facility.ChangeMaterialType(m_AttackGround[area_no-start_index], type);

		// With all set, SetMaterialInArea is also called on the facility for the same area and
		// material type.
		if (all) {
			facility.SetMaterialInArea(area_no, type);
		}
	}

	public void InitializeDumyMaterialAll() {
		CityFacility facility = transform.parent.GetComponent<CityFacility>();

		if (facility == null) {						// 施設に乗っていない場合は何もしない
			return;
		}

		// 可動区域を算出して素材を初期化する
		int start_index, end_index;

		CityAreaEx.GetStartEndIndex(m_AttackArea, out start_index, out end_index);
		// A range of 0..0 is treated as covering no areas, so nothing is recoloured.
		if (start_index == 0 && end_index == 0) {
			return;
		}

		// Every covered area blinks, whether open or not. InitializeGroundMaterialAll resets only
		// the areas CityAreaEx reports as open and leaves the others as they are.
		for (int index=start_index; index<=end_index; ++index) {
			facility.ChangeMaterialType(m_AttackGround[index-start_index], CityFacility.MATERIAL_TYPE.MT_BLINK);
		}
	}

	public void InitializeGroundMaterialAll() {
		CityFacility facility = transform.parent.GetComponent<CityFacility>();

		if (facility == null) {						// 施設に乗っていない場合は何もしない
			return;
		}

		// 可動区域を算出して素材を初期化する
		int start_index, end_index;

		CityAreaEx.GetStartEndIndex(m_AttackArea, out start_index, out end_index);
		if (start_index == 0 && end_index == 0) {
			return;
		}

		for (int index=start_index; index<=end_index; ++index) {
			if (CityAreaEx.IsOpen(index)) {
				facility.ChangeMaterialType(m_AttackGround[index-start_index], CityFacility.MATERIAL_TYPE.MT_NORMAL);
            }
        }
        
    }

	public GameObject GetGroundObject(int area_no) {
		int start_index, end_index;

		CityAreaEx.GetStartEndIndex(m_AttackArea, out start_index, out end_index);

		return m_AttackGround[area_no - start_index];
	}

	/// <summary>
	/// Both ends of the range are inclusive.
	/// </summary>
	public bool IsValidArea(int area_no) {
		int start_index, end_index;

		CityAreaEx.GetStartEndIndex(m_AttackArea, out start_index, out end_index);

		if (area_no < start_index || end_index < area_no) {
			return false;
		}

		return true;
	}
}
