/*
 * On the local player's first entry into this trigger, enables the DoorOpenScript on m_cOpenDoor.
 * That component's Start then runs the opening. Finally this component removes itself.
 */
using System;
using UnityEngine;

public class DoorOpenCollision : MonoBehaviour
{
	public GameObject m_cOpenDoor;

	public bool m_bDoorOpenStart;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (ActMain.m_player[ActDef.m_self_id] != null && other.Equals(ActMain.m_player[ActDef.m_self_id].m_model.m_chara_controller))
		{
			// The flag blocks a second entry that arrives before the Destroy below has taken
			// effect.
			if (!this.m_bDoorOpenStart)
			{
				this.m_bDoorOpenStart = true;
				if (this.m_cOpenDoor)
				{
					DoorOpenScript component = this.m_cOpenDoor.GetComponent<DoorOpenScript>();
					if (component)
					{
						component.enabled = true;
					}
				}
				UnityEngine.Object.Destroy(this);
			}
		}
	}
}
