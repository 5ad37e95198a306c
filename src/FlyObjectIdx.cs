/*
 * Tags an object with its slot in CActFlyManager.m_fly_data. The default of -1 makes the collision
 * triggers ignore it.
 */
using UnityEngine;

public class FlyObjectIdx : MonoBehaviour
{
	public int fly_idx = -1;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
