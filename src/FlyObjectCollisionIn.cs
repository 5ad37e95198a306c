/*
 * When a collider carrying FlyObjectIdx enters this trigger and its CActFlyManager slot is in
 * PLAY, the flying object gets a hit count of 1. This is skipped when its attack data has
 * no_kabe_coli set.
 */
using UnityEngine;

public class FlyObjectCollisionIn : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		FlyObjectIdx component = other.GetComponent<FlyObjectIdx>();
		// An index of -1 means no slot. It is checked before m_fly_data is indexed.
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
