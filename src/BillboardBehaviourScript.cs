/*
 * Each LateUpdate sets this object's rotation to the main camera's rotation turned 180° about Y,
 * after that frame's updates.
 */
using UnityEngine;

public class BillboardBehaviourScript : MonoBehaviour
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
		transform.rotation = Camera.main.transform.rotation * m_qRot;
	}
}
