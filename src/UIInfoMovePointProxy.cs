/*
 * Creates the move-point panel on the first enable and buffers bookmark data that arrives before
 * the panel exists. Set forwards the data only once both the panel and the data are present, then
 * drops its copy. The panel's OnEnable already ran during Instantiate without data, so it is
 * called again after Set.
 */
using UnityEngine;
using System;

public class UIInfoMovePointProxy : MonoBehaviour
{
	public UICommon		 m_UICommon;
	
	SIM_Bookmark[]		m_Data;
	Action<int>		m_OnDelete;
	UIInfoMovePoint		m_Body;

	void Set()
	{
		if (m_Body == null || m_Data == null)
		{ 
			return;
		}

		m_Body.SetBookmark(m_Data, m_OnDelete);
		m_Data     = null;
		m_OnDelete = null;
	}

	public void OnEnable()
	{
		if(m_Body != null)
		{
			return;
		}
		
		GameObject go = UnityEngine.Object.Instantiate(ResourceManager.Load ("SIM/UI/MenuR_MovePointPanel")) as GameObject;	
		go.transform.parent		= this.transform;
		go.transform.localPosition	= new Vector3(0.0f,0.0f,0.0f);

		m_Body = go.GetComponent<UIInfoMovePoint>();
		m_Body.m_UICommon = m_UICommon;

		Set();
		m_Body.OnEnable();
	}

	public void SetBookmark(SIM_Bookmark[] data, Action<int> ondelete)
	{
		m_Data     = data;
		m_OnDelete = ondelete;
		Set();
	}
}
