/*
 * Debug helper that draws an on-screen button. Pressing it creates the ballista prefab and opens
 * it at the configured tile, setting the field id only when none is set yet.
 */
using UnityEngine;

public class DebugBallista : MonoBehaviour
{	
	public GameObject	m_BallistaPrefab;

	public int m_field_id;
	public int m_tx;
	public int m_ty;
	
	//ボタン座標位置シリアライズバージョン
	public float m_buttonX = 100;
	public float m_buttonY = 80;
	public float m_buttonW = 80;
	public float m_buttonH = 60;
	
	void OnGUI()
	{	
		if( GUI.Button( new Rect(m_buttonX, m_buttonY, m_buttonW, m_buttonH), "OpenBallistaWindow" ) )
		{
			if( m_BallistaPrefab )
			{
				CityFacility.Data item = new CityFacility.Data();
				// The coordinates are narrowed to short, so values outside its range wrap; for
				// example, 40000 becomes -25536.
				item.m_Position[0] = (short)m_tx;
				item.m_Position[1] = (short)m_ty;
				
				if( AppGlobal.fieldID == 0 ) AppGlobal.fieldID = m_field_id;
				GameObject go = GameObject.Instantiate(m_BallistaPrefab) as GameObject;
				go.GetComponent<BallistaApplicationScript>().OpenWindow(item);
			}
		}
	}
}
