/*
 * Forwards renderer visibility events to the model proxy, so the facility model is created and
 * shown only while a camera sees this object. Initialize sizes and places the object to match the
 * tile footprint.
 */
using UnityEngine;

public class CityFacilityVisibilityProxy : MonoBehaviour {


	public CityFacilityModelProxy m_ModelProxy;

	void OnBecameVisible() {
		m_ModelProxy.Visible();
	}

	void OnBecameInvisible() {
		m_ModelProxy.Invisible();
	}

	public void Initialize(CityTileDataBase.Type tile_type) {
		// Each grid cell is 0.5 units. A 2x3 tile gives scale (1,1,1.5) and position
		// (-0.5,0.5,-0.75).
		Vector3 scale = new Vector3(0.5f * tile_type.size_w, 1f, 0.5f * tile_type.size_h);
		Vector3 pos = scale * 0.5f;
		// このスクリプトは親オブジェクトに位置してしまうのでX及びZを反転させる必要があります
		pos.x *= -1;
		pos.z *= -1;

		name = "proxy";

		gameObject.transform.localPosition = pos;
		gameObject.transform.localScale = scale;

		// In this mode the model is shown at once, without waiting for a visibility event.
		if (AppGlobal.m_is_tutrial_king_mode) {
			m_ModelProxy.Visible();
		}
	}

	void OnDrawGizmosSelected() {
		Vector3 pos = gameObject.transform.position;
		Vector3 scale = gameObject.transform.localScale;
		Gizmos.DrawCube(pos, scale);
	}
}
