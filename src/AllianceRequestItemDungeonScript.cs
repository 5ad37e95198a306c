/*
 * Fills one dungeon row with level, name and an "(lx,ly)" location, and passes the stored dungeon
 * record to the callback given to Init when tapped.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceRequestItemDungeonScript : MonoBehaviour
{
	public SpriteText		m_TowerLevel;
	public SystemText_ActiveScript m_TowerName;
	public SpriteText		m_TowerLocation;
	
	protected SIM_AllianceManageDungeon.Dungeon m_SimData;
	protected Callback m_Callback;
	
	public delegate void Callback(SIM_AllianceManageDungeon.Dungeon data);
	
	public void Init( SIM_AllianceManageDungeon.Dungeon data, Callback callback )
	{
		m_Callback = callback;
		m_SimData = data;
		m_TowerLevel.Text = data.level.ToString();
		m_TowerName.Text = data.name;
		m_TowerLocation.Text = string.Format("({0},{1})", data.lx, data.ly );
	}
	
	private void Tap()
	{
		// A null callback makes the tap do nothing.
		if ( m_Callback != null ) m_Callback( m_SimData );
	}

}
