/*
 * Fills a consumable description: the item name, the owned count and the set limit, each after a
 * localized label, plus the item description.
 */
using UnityEngine;

[AddComponentMenu("")]
public class StatusSkillItemSetItemDescriptionWindowScript : MonoBehaviour
{
	public SpriteText	m_CosumeName;
	public SpriteText	m_CosumeHaveCnt;
	public SpriteText	m_CosumeSetLimit;
	
	public SpriteText	m_CosumeDescription;

	public void Set( SIM_ActplaySkillSetMenu.ConsumeList consume )
	{		
		m_CosumeName.Text = StatusUtil.GetItemName( consume.consume_id );
		// Label and count are joined with one space, e.g. the label followed by " 5".
		m_CosumeHaveCnt.Text = MLTable.GetString( MLMessageTable.ID_02255 ) + string.Format( " {0}", consume.consume_num.ToString() );
		m_CosumeSetLimit.Text = MLTable.GetString( MLMessageTable.ID_02256 )+ string.Format( " {0}", consume.consume_max.ToString() );
		m_CosumeDescription.Text = StatusUtil.GetItemDescription( consume.consume_id );
	}
} 
