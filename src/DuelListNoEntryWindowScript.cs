/*
 * Supplies fixed message text before the base window's Awake runs.
 */
using UnityEngine;

[AddComponentMenu("")]
public class DuelListNoEntryWindowScript : PoleGenericWindowScript
{
	public override void Awake()
	{
		m_InitialText = MLTable.GetString(378);
		base.Awake();
	}
}
