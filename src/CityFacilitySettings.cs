/*
 * Holds the facility settings table set in the inspector and looks up entries by id or by name,
 * returning the first match or null. File names carry fixed-position fields: a type code in
 * characters 4–6 and a two-digit variation in characters 8–9. GetFileNameFromVariation rewrites
 * the variation field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CityFacilitySettings : MonoBehaviour {
	//施設タイプの識別範囲設定
	public const int CFS_TYPE_START = 4;
	public const int CFS_TYPE_SIZE	= 3;
	//施設バリエーションの識別範囲設定
	public const int CFS_VARIATION_START	= 8;
	public const int CFS_VARIATION_SIZE		= 2;

	public enum CATEGORY {
		CATEGORY_TERRAIN,
		CATEGORY_OBSTACLE,
		CATEGORY_FACTORY,
		CATEGORY_MILITARY,
		CATEGORY_SYMBOL,
		CATEGORY_FORT,
		CATEGORY_CASTLE,
		CATEGORY_BUILD
	}

	[System.Serializable]
	public class Variation {
		public string m_Name;
		public int m_ChangeLevel;
		public int m_ChipSize;
		public int m_IconNo;
		public float m_Height;
	}

	[System.Serializable]
	public class Settings {
		public string m_Name;
		public string m_FileName;
		public int m_Id;
		public int m_IconNo;
		public int m_ChipSize;
		public float m_Height;
		public int m_MinLevel;
		public int m_MaxLevel;
		public int m_ChangeId;
		public bool m_IsDestruction;
		public bool m_IsTouchAction;

		/// <summary>
		/// With vat_no 3, the two characters at index 8 are replaced by "03". Values of 100 or more
		/// give three digits and lengthen the name. m_FileName must be at least 10 characters long,
		/// or Remove throws.
		/// </summary>
		public string GetFileNameFromVariation(int vat_no) {
			string vname1 = string.Format("{0:d2}", vat_no);
			string fname2 = m_FileName.Remove(CFS_VARIATION_START, CFS_VARIATION_SIZE);
			fname2 = fname2.Insert(CFS_VARIATION_START, vname1);
			return fname2;
		}
	}

	public Settings[] m_Settings;

	public Settings[] Data {
		get { return m_Settings; }
	}

	public Settings SearchFacilitySettings(int id) {
		// Linear scan, so when ids or names repeat, the earlier entry wins.
		foreach (var s in m_Settings) {
			if (s.m_Id == id) {
				return s;
			}
		}

		return null;
	}

	public Settings SearchFacilitySettings(string name) {
		foreach (var s in m_Settings) {
			if (s.m_Name == name) {
				return s;
			}
		}

		return null;
	}

	// Use this for initialization
	void Start() {

	}

	// Update is called once per frame
	void Update() {

	}
}
