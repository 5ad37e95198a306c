/*
 * When the local player's character controller enters this trigger, it reports the stone to
 * ActMain.ColiHealStone by floor number, floor index and index. It then deactivates the stone's
 * children and removes this component, so the stone cannot fire again.
 */
using System;
using UnityEngine;

public class HealStoneCollision : MonoBehaviour
{
	public int m_floor_no = -1;

	public int m_floor_idx = -1;

	public int m_idx = -1;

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
			ActMain.ColiHealStone(ActDef.m_self_id, this.m_floor_no, this.m_floor_idx, this.m_idx);
			// Iterates from the last child to the first, switching each child's GameObject off.
			for (int i = base.transform.childCount - 1; i >= 0; i--)
			{
				base.transform.GetChild(i).gameObject.SetActive(false);
			}
			UnityEngine.Object.Destroy(this);
		}
	}
}
