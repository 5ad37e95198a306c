/*
 * Wraps a SIM_MonsterTown and exposes read-only access to its field id, field name, and current
 * and maximum headcounts.
 */
using UnityEngine;

public class UnitEditFieldData
{
	private SIM_MonsterTown m_Town;

	public UnitEditFieldData(SIM_MonsterTown town)
	{
		m_Town = town;
	}

	public int GetFieldId()
	{
		return m_Town.field_id;
	}
	
	public string GetFieldName()
	{
		return m_Town.field_name;
	}
	 
	public int GetHeadcountNow()
	{
		return m_Town.headcount_now;
	}
	
	public int GetHeadcountMax()
	{
		return m_Town.headcount_max;
	}
}
