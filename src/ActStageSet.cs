/*
 * Stores a stage's tower id, parsed from a string in Awake, along with the m_isLowMemory and
 * m_kaisou settings.
 */
using UnityEngine;

public class ActStageSet : MonoBehaviour {

    public string			m_stringTowerID;
	public bool				m_isLowMemory;
	public int 				m_kaisou;
	protected ACT_TOWER		m_enumTowerID;
	
	// Use this for initialization
	private void Awake()
	{
		// Enum.Parse throws on a string that names no ACT_TOWER member. SetTowerID can replace the
		// value later.
		object value = System.Enum.Parse(typeof(ACT_TOWER), m_stringTowerID);
		
		if (value!=null)
		{
			m_enumTowerID = (ACT_TOWER)value;
		}
		else
		{
			m_enumTowerID = ACT_TOWER.TOWER_0_LV2;
		}
	}
	
	public void SetTowerID(ACT_TOWER _enum_tower_id)
	{
		m_enumTowerID = _enum_tower_id;
	}
	
	public ACT_TOWER GetTowerID()
	{
		return m_enumTowerID;
	}
}
