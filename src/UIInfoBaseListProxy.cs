/*
 * Stands in for the base list panel. It creates the panel on first enable and holds any tasks
 * given before then.
 */
using UnityEngine;

public class UIInfoBaseListProxy : MonoBehaviour {
	
	/*
	Prefab:
	
	Menu/MenuR/MenuR_TopTaskView/MenuR_BaseListPanel
	
	*/
	
	SIM_OtherCityTask[] m_OtherTask;
	
	UIInfoBaseList m_Body;
	
	/// <summary>
	/// Hands over the pending tasks only when both exist, then drops them so they are not passed
	/// again.
	/// </summary>
	void Set() {
		if( m_Body == null || m_OtherTask == null ) {
			return;
		}
		
		m_Body.SetOtherTask( m_OtherTask );
		m_OtherTask = null;
	}
	
	public void OnEnable() {
		
		// The panel is created only once; later enables rely on the panel's own OnEnable.
		if( m_Body != null ) {
			return;
		}
		
		GameObject body = Instantiate( ResourceManager.Load( "SIM/UI/MenuR_BaseListPanel" ) ) as GameObject;
		body.transform.parent = transform;
		body.transform.localPosition = Vector3.zero;
		m_Body = body.GetComponent<UIInfoBaseList>();
		
		Set();
		
		// Run explicitly so the new panel sets up its window and list with the tasks just passed
		// in.
		m_Body.OnEnable();
	}
	
	public void ClearTaskAll() {
		m_OtherTask = null;
		if( m_Body != null ) {
			m_Body.ClearTaskAll();
		}
	}
	
	public void SetOtherTask(SIM_OtherCityTask[] other_task = null) {
		
		m_OtherTask = other_task;
		
		Set();
	}
}
