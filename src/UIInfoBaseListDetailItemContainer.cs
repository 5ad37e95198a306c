using UnityEngine;

/// <summary>
/// Labels for the detail row, filled by UIInfoBaseList.SetOtherTask.
/// </summary>
public class UIInfoBaseListDetailItemContainer : UIListItemContainer {
	
	public SpriteText m_BasePosition;
	public SpriteText m_Defense;
	public SpriteText m_Population;
	public SpriteText m_MonsterValue;	
}
