/*
 * Loads a facility model lazily and reapplies road shape and material colours only after they
 * change. Visible creates the model on its first call, then runs the road step and the material
 * step. With no road pattern the model comes from ModelName; otherwise it is a road tile. Each of
 * those steps is guarded by its own dirty flag. Invisible only deactivates the model. The material
 * setters only record names and mark the materials dirty, so their colours appear at the next
 * Visible.
 */
using UnityEngine;

public class CityFacilityModelProxy : MonoBehaviour {
    public string ModelName { get; set; }
    protected bool m_RemoveEffect = false;
	public bool RemoveEffect {
		get { return m_RemoveEffect; }
		set { m_RemoveEffect = value; }
    }

	private GameObject m_ModelObject;
	private int m_road_pattern = -1;
	/// <summary>
	/// Road pattern n loads fnames[n], so the usable patterns are 0–15.
	/// </summary>
	private static string[] fnames = {
		"cty_251_01_road_2", "cty_251_02_road", "cty_251_03_road", "cty_251_04_road",
		"cty_251_05_road"  , "cty_251_06_road", "cty_251_07_road", "cty_251_08_road",
		"cty_251_09_road"  , "cty_251_10_road", "cty_251_11_road", "cty_251_12_road",
		"cty_251_13_road"  , "cty_251_14_road", "cty_251_15_road", "cty_251_16_road"};
	/// <summary>
	/// Setting the pattern marks the road dirty. The tile is rebuilt at once only if a model
	/// already exists; otherwise the rebuild waits for Visible.
	/// </summary>
	public int road_pattern {
		get {
			return m_road_pattern;
		}
		set {
			m_road_pattern = value;
			m_bDirtyRoad = true;
			if( m_ModelObject != null ) {
				SetRoadPattern();
			}
		}
	}

	private bool m_bDirtyRoad = false;

	private bool m_bDirtyMat = false;
	private string  m_OpaqueMaterialName;
	private CityFacility.MATERIAL_TYPE m_OpaqueMaterial;
	private string  m_AlphaMaterialName;
	private CityFacility.MATERIAL_TYPE m_AlphaMaterial;

	public void SetOpaqueMaterial(string basename, CityFacility.MATERIAL_TYPE type) {
		m_OpaqueMaterialName = basename;
		m_OpaqueMaterial = type;
		m_bDirtyMat = true;
    }
	public void SetAlphaMaterial(string basename, CityFacility.MATERIAL_TYPE type) {
		m_AlphaMaterialName = basename;
		m_AlphaMaterial = type;
		m_bDirtyMat = true;
    }

    public void ApplyOverrideMaterial() {
		if (m_ModelObject == null) {
			return;
		}
		if (m_bDirtyMat == false) {
			return;
		}
		m_bDirtyMat = false;

		// Only the model's direct children are visited, not deeper descendants.
		foreach (Transform child in m_ModelObject.transform) {
			MeshRenderer mr = child.gameObject.GetComponent<MeshRenderer>();
			if (mr == null) {
				continue;
			}

			for (int j=0; j<mr.materials.Length; ++j) {
				Material m = mr.materials[j];
				// Matching is by substring of the material name, and the opaque name is tested
				// first. A material whose name contains both names therefore gets the opaque
				// colour.
				if (m.name.IndexOf(m_OpaqueMaterialName) >= 0) {
					m.color = CityFacility.GetColor(m_OpaqueMaterial);
				} else if (m.name.IndexOf(m_AlphaMaterialName) >= 0) {
					m.color = CityFacility.GetColor(m_AlphaMaterial);
				} else {
					// nothing to do...
				}
			}
		}
    }

	/// <summary>
	/// Replaces the whole model with the road tile for the current pattern. It does nothing when no
	/// pattern is set (value below 0) or when the pattern has not been set again since the last
	/// rebuild.
	/// </summary>
	private void SetRoadPattern() {
		if (road_pattern < 0) {
			return;
		}
		if( m_bDirtyRoad == false ) {
			return;
		}
		m_bDirtyRoad = false;

		if( m_ModelObject != null ) {
			Destroy(m_ModelObject);
			m_ModelObject = null;
		}
		m_ModelObject = (GameObject)MonoBehaviour.Instantiate(ResourceManager.Load("SIM/City/Tiles/" + fnames[road_pattern]));
		m_ModelObject.transform.parent = gameObject.transform;
		m_ModelObject.transform.localPosition = Vector3.zero;
		m_ModelObject.transform.localEulerAngles = Vector3.zero;
		m_ModelObject.transform.localScale = Vector3.one;
    }

	/// <summary>
	/// Builds the non-road model from the ModelName resource. With RemoveEffect set, every
	/// descendant whose name starts with "eff_" is destroyed.
	/// </summary>
	private void InitModel()
	{
		m_ModelObject = (GameObject)MonoBehaviour.Instantiate(ResourceManager.Load(ModelName));
		m_ModelObject.transform.parent = gameObject.transform;
		m_ModelObject.transform.localPosition = Vector3.zero;
		m_ModelObject.transform.localEulerAngles = Vector3.zero;
		if (RemoveEffect) {
			Transform[] childrenInFacility = m_ModelObject.GetComponentsInChildren<Transform>();

			foreach (Transform child in childrenInFacility) {
				if (child.gameObject.name.StartsWith("eff_")) {
					Destroy(child.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// When the model is missing and a road pattern is set, InitModel is skipped. SetRoadPattern
	/// then builds the road tile, because the setter left the road dirty.
	/// </summary>
	public void Visible() {
		if (m_ModelObject == null) {
			if (road_pattern < 0) {
				InitModel();
			}
		} else {
			m_ModelObject.SetActive(true);
		}
		SetRoadPattern();
		ApplyOverrideMaterial();
    }

    public void Invisible() {
		if (m_ModelObject) {
			m_ModelObject.SetActive(false);
        }
    }
}
