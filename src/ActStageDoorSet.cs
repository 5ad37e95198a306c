/*
 * Holds outer and inner door object lists; Start and Update are empty.
 */
using UnityEngine;

public class ActStageDoorSet : MonoBehaviour
{
	public GameObject[]		m_DoorOutObject;
	public GameObject[]		m_DoorInObject;

    public void Start()
    {
    }

    public void Update()
    {
    }
}
