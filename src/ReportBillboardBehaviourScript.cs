/*
 * Turns this object each frame to match the main camera's rotation, facing the view.
 */
using UnityEngine;

public class ReportBillboardBehaviourScript : MonoBehaviour {
	private Quaternion	m_qRot;
	
	void Start()
	{
		m_qRot			= Quaternion.Euler(new Vector3(0.0f, 0.0f, 0.0f));
	}

	void Update()
	{
	}

	void LateUpdate()
	{
		this.transform.rotation			= Camera.main.transform.rotation * m_qRot;
	}
}
