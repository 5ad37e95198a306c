/*
 * Fills one row of the unit task list and keeps the task's ids so its detail button can open a
 * UnitTaskDetail popup for that task.
 */
using UnityEngine;

public class UnitTaskListItemContainer : UIListItemContainer {
	public	SpriteText					m_ArrivalTime = null;
	public	SimpleSpriteSystemFontUV	m_CommanderName = null;
	public	SimpleSpriteSystemFontUV	m_Attack = null;
	public	SimpleSpriteSystemFontUV	m_Defense = null;
    
#region MEMBER
	private	int	m_FieldId		= 0;
	private	int	m_UnitIndex		= 0;
	private	int	m_Type			= 0;
	private	long	m_BatchId	= 0;
#endregion
#region FUNCTION
	
	public	float	Set( SystemFontRenderManager manager, float uv_height, SIM_UnitTaskView.Task task )
	{
		// Past arrival times show empty; future ones are formatted from the seconds left, in short
		// style.
		if ( task.time < ServerWebAccessMain.CurrentTime ) {
			m_ArrivalTime.Text = string.Empty;
		}
		else {
			m_ArrivalTime.Text = BundleInfo.GetSystemDateTime(ServerWebAccessMain.GetSecondsFromCurrent(task.time), BundleInfo.DateStyle.SHORT);
		}
		
			
		m_CommanderName.m_Text	= task.commander_name;
		m_CommanderName.m_UV = new Vector2( 0, uv_height );

		// For type 1 the destination fills the attack column and the origin the defense column;
		// other types keep origin first.
		if ( task.type == 1 ) {
			m_Attack.m_Text = task.to_name;
			m_Defense.m_Text = task.from_name;
		}
		else {
			m_Attack.m_Text = task.from_name;
			m_Defense.m_Text = task.to_name;
		}

		// Columns sit at x 0, 256 and 512 in the render manager's UV space, and each row takes 24
		// units of height.
		m_Attack.m_UV = new Vector2( 256, uv_height );
		m_Defense.m_UV = new Vector2( 512, uv_height );
		
		manager.AddText( m_CommanderName );
		manager.AddText( m_Attack );
		manager.AddText( m_Defense );
		
		uv_height += 24f;
		m_FieldId	= task.from_id;
		m_UnitIndex	= task.unit_idx;
		m_Type		= task.type;
		m_BatchId	= task.id;
		return uv_height;
	}
	
	private	void	PushDetailButton()
	{
		// The named blocker collider is scaled to full size before the popup is instantiated at z
		// -3 and added to the scene root.
		var blockCollider = GameObject.Find( "UnitTaskViewBlockInputCollider" );
		blockCollider.transform.localScale = Vector3.one;
		
		UnityEngine.Object prefab	= ResourceManager.Load( "SIM/UI/UnitTaskDetail" );
		GameObject unit_task_detail = Instantiate( prefab, new Vector3(0f,0f,-3f), Quaternion.identity ) as GameObject;
		SceneManager.AppendSceneRoot( unit_task_detail );
		
		UnitTaskDetail detailScript = unit_task_detail.GetComponent<UnitTaskDetail>();
		detailScript.LoadUnitTaskDetail( m_FieldId, m_UnitIndex, m_Type, m_BatchId );
	}
	
#endregion
}
