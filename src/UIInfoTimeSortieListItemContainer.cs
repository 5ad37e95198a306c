/*
 * Keeps the field, unit, type and batch id that a time-list row was built with. When its cancel
 * action runs, it opens a UnitTaskDetail window at the scene root loaded with those values.
 * UIInfoTimeMonster sets the type to 0 for sortie rows and 1 for return rows.
 */
using UnityEngine;

public class UIInfoTimeSortieListItemContainer : UIListItemContainer
{
	private int m_FieldId = 0;
	private int m_UnitIndex = 0;
	private int m_Type = 0;
	private long m_BatchId = 0;

	public void SetParameter (int field_id, int unit_index, int type, long batch_id)
	{
		m_FieldId = field_id;
		m_UnitIndex = unit_index;
		m_Type = type;
		m_BatchId = batch_id;
	}

	private void PushCancelButton ()
	{
		GameObject prefab = Instantiate( ResourceManager.Load("SIM/UI/UnitTaskDetail") ) as GameObject;
		SceneManager.AppendSceneRoot( prefab );

		UnitTaskDetail detail = prefab.GetComponent<UnitTaskDetail>();
		detail.LoadUnitTaskDetail( m_FieldId, m_UnitIndex, m_Type, m_BatchId );
	}
}
