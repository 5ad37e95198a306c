/*
 * Turns the object toward the main camera but keeps its own roll. LateUpdate saves the current Z
 * angle, applies the camera rotation turned 180° about Y, then rebuilds the rotation from the new
 * pitch and yaw with the saved roll.
 */
using UnityEngine;

public class BillboardYBehaviourScript : MonoBehaviour
{
	private Quaternion m_qRot;
	
	//*******************************************
	//初期化処理
	//*******************************************
	void Start ()
	{
		m_qRot = Quaternion.Euler (new Vector3(0, 180, 0));
	}
	
	//------------------------
	// Update is called once per frame
	//------------------------
	void Update ()
	{
	}
	
	void LateUpdate ()
	{
		float roll = transform.eulerAngles.z;
		
		m_qRot = Quaternion.Euler (new Vector3(0, 180, 0));
		transform.rotation = Camera.main.transform.rotation * m_qRot;

		float pitch = transform.eulerAngles.x;
		float yaw = transform.eulerAngles.y;
		
		Quaternion rot = Quaternion.Euler(pitch, yaw, roll);
		
		transform.rotation = rot;
	}
}
