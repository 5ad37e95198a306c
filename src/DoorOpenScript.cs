/*
 * Runs when the component is first enabled. Start spawns the optional effect prefab at this
 * object's position, parented to the door, and plays the first Animation found in the children.
 * When m_coli_end_off is set, Update waits for that animation to stop and then deactivates every
 * child of the door object.
 */
using System;
using UnityEngine;

public class DoorOpenScript : MonoBehaviour
{
	public GameObject m_cDoorObj;

	public GameObject m_cEffectPrefab;

	public bool m_coli_end_off;

	private void Start()
	{
		if (this.m_cEffectPrefab)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(this.m_cEffectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			gameObject.AddComponent<AutoDestroyAnimationStopScript>();
			if (this.m_cDoorObj)
			{
				gameObject.transform.parent = this.m_cDoorObj.transform;
				gameObject.transform.localPosition = Vector3.zero;
			}
			// Setting the world position after parenting places the effect at this object's
			// position, which overrides the zero local position set above.
			gameObject.transform.position = base.transform.position;
		}
		Animation componentInChildren = base.GetComponentInChildren<Animation>();
		if (componentInChildren)
		{
			componentInChildren.Play();
		}
	}

	private void Update()
	{
		if (this.m_coli_end_off)
		{
			Animation componentInChildren = base.GetComponentInChildren<Animation>();
			if (componentInChildren != null && !componentInChildren.isPlaying && this.m_cDoorObj != null)
			{
				// Checked again on every frame after the animation stops. Deactivated children
				// still count in childCount, so the loop repeats on each of those frames.
				for (int i = this.m_cDoorObj.transform.childCount - 1; i >= 0; i--)
				{
					this.m_cDoorObj.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
	}
}
