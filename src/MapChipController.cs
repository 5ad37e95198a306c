/*
 * Returns the prefab in m_chips at the integer value of a WorldCameraControl.MC, so the array
 * order must follow the enum.
 */
using UnityEngine;

public class MapChipController : MonoBehaviour
{
	public GameObject[] m_chips = null;

	public GameObject GetPrefab( WorldCameraControl.MC type ) {
		return m_chips[(int)type];
	}

	// Use this for initialization
	void Awake ()
	{
	}
}
