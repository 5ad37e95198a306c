/*
 * When the local player's character controller enters this trigger, it clears the camera's door
 * target and its timer. It then removes this component so the reset happens once.
 */
using System;
using UnityEngine;

public class DoorEyeCollision : MonoBehaviour
{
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
			ActMain.m_camera.m_targetDoorTime = 0f;
			ActMain.m_camera.m_targetDoorTransform = null;
			UnityEngine.Object.Destroy(this);
		}
	}
}
