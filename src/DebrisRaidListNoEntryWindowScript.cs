/*
 * Sets string 577 as the starting text before base Awake runs.
 */
using UnityEngine;

[AddComponentMenu("")]
public class DebrisRaidListNoEntryWindowScript : PoleGenericWindowScript
{
	public override void Awake()
	{
		m_InitialText = MLTable.GetString(577);
		base.Awake();
	}
}
