/*
 * Component whose Start and Update are empty, so it holds no state and does nothing.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceManagePanelCollaborScript : MonoBehaviour
{
	//============================================================
	void Start()
	{
	}

	//============================================================
	void Update()
	{
	}
}
