/*
 * Empty component with only an empty constructor.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Status/Top/EquipWindow")]
public class StatusTopEquipWindow : MonoBehaviour
{
	public StatusTopEquipWindow()
	{
	}
}
