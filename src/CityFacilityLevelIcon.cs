/*
 * Shows one level badge prefab as a child of this object, first destroying any badge shown before.
 * Index 0–18 picks L1–L19, 19 picks Max, and the last two entries are Hammer and Leave.
 */
using System;
using UnityEngine;

public class CityFacilityLevelIcon : MonoBehaviour {

	//-------------------------
	private GameObject m_LevelIcon;
	private static string[] iconnames = {
		"L1", "L2", "L3", "L4", "L5", "L6", "L7", "L8", "L9", "L10",
		"L11", "L12", "L13", "L14", "L15", "L16", "L17", "L18", "L19", "Max",
		"Hammer", "Leave"};


	public void Set(int icon_kind) {
		if (m_LevelIcon != null) {
			Destroy(m_LevelIcon);
			m_LevelIcon = null;
		}
		// An index past the table leaves no badge at all, because the old one is already
		// destroyed. A negative index is clamped to 0 and shows L1.
		if (icon_kind >= iconnames.Length) {
			return;
		}

		icon_kind = Math.Max(0, icon_kind);
		icon_kind = Math.Min(iconnames.Length-1, icon_kind);

		string resname = "SIM/City/Prefabs/FacilityLevelIcon/" + iconnames[icon_kind];

		m_LevelIcon = (GameObject)MonoBehaviour.Instantiate(ResourceManager.Load(resname));
		m_LevelIcon.transform.parent = this.transform;
		m_LevelIcon.transform.localPosition = Vector3.zero;
		m_LevelIcon.transform.localScale = Vector3.one;
    }
}
