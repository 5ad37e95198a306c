/*
 * On leaving this trigger, a flying object in PLAY with a valid FlyObjectIdx slot gets a hit count
 * of 1, unless its attack data has no_kabe_coli set. It works as FlyObjectCollisionIn does, but on
 * exit rather than entry.
 */
using UnityEngine;

public class FlyObjectCollisionOut : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerExit(Collider other)
	{
		FlyObjectIdx component = other.GetComponent<FlyObjectIdx>();
		// Both the -1 index and the empty slot are ruled out before the flag is read.
		if (component != null && component.fly_idx != -1 && CActFlyManager.m_fly_data[component.fly_idx] != null && CActFlyManager.m_fly_data[component.fly_idx].flag == ACT_FLY_FLAG.PLAY)
		{
			ActAttackFlyData actAttackFlyData = CActFlyManager.GetActAttackFlyData(CActFlyManager.m_fly_data[component.fly_idx].owner_type, CActFlyManager.m_fly_data[component.fly_idx].fly_id);
			if (actAttackFlyData.no_kabe_coli == 0)
			{
				CActFlyManager.SetHitCount(component.fly_idx, 1);
			}
		}
	}
}
