/*
 * In the FieldMapDetail scene, adds the field-map-detail left menu under this object and keeps its
 * territory info component. Other scenes get nothing added. In every scene the component disables
 * itself at the end of Start.
 */
using UnityEngine;

/// <summary>
/// 左メニュー
/// </summary>
public class UIMenuL : MonoBehaviour
{
	public UIInfoTerritory	m_TerritoryInfoObject;

	private void Start ()
	{
		if( SceneManager.GetCurrentSceneName() == "FieldMapDetail" ) {
			GameObject prefab = Instantiate(ResourceManager.Load("SIM/UI/MenuL_FieldMapDetail")) as GameObject;
			prefab.transform.parent = transform;
			prefab.transform.localPosition = Vector3.zero;
			m_TerritoryInfoObject = prefab.GetComponentInChildren<UIInfoTerritory>();

		} else {		// Map
		}

		enabled = false;
	}
}
