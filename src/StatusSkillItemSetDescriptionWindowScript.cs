/*
 * Holds two description panels, one for a skill and one for a consumable, and shows at most one of
 * them by moving panels in depth. Init must run first: it instantiates each description prefab
 * into its scroll list and pushes both panels back to z -100. The Set overloads refill one
 * description and rebuild its list, and ChangePanel then brings the chosen panel to z 0.
 */
using UnityEngine;

[AddComponentMenu("")]
public class StatusSkillItemSetDescriptionWindowScript : MonoBehaviour
{
	public GameObject m_PanelSkill;
	public GameObject m_PanelItem;
	
	public GameObject m_PrefabSkill;
	public GameObject m_PrefabItem;
	
	public StatusSkillItemSetSkillDescriptionWindowScript m_SkillDescriptionItemSetScript = null;//生成したオブジェクトから取得
	public StatusSkillItemSetItemDescriptionWindowScript m_ItemDescriptionItemSetScript = null;
	
	public UIScrollList m_SkillScrollList = null;
	public GameObject m_SKillArrowSlider = null;
	public UIScrollList m_ItemScrollList = null;
	public GameObject m_ItemArrowSlider = null;
	
	public void Init()
	{
		// If an instantiation returns null, Init returns at once, which skips the item prefab and
		// the depth placement below.
		if( m_PrefabSkill != null )
		{
			GameObject obj = (GameObject)Instantiate( m_PrefabSkill );
			if( obj == null )
			{
				return;
			}
			m_SkillScrollList.AddItem( obj );
			// Set later re-adds this script's parent object to the list, so the script is expected
			// one level below the instantiated root.
			m_SkillDescriptionItemSetScript = obj.GetComponentInChildren<StatusSkillItemSetSkillDescriptionWindowScript>();
		}
		if( m_PrefabItem != null )
		{
			GameObject obj = (GameObject)Instantiate( m_PrefabItem );
			if( obj == null )
			{
				return;
			}
			m_ItemScrollList.AddItem( obj );
			m_ItemDescriptionItemSetScript = obj.GetComponentInChildren<StatusSkillItemSetItemDescriptionWindowScript>();
		}
		//Zをさげる
		Vector3 p = m_PanelSkill.transform.localPosition;
		p.z = -100.0f;
		m_PanelSkill.transform.localPosition = p;
		
		p = m_PanelItem.transform.localPosition;
		p.z = -100.0f;
		m_PanelItem.transform.localPosition = p;
	}
	
	public void Set( SIM_ActplaySkillSetMenu.SkillList skill )
	{
		if( m_SkillDescriptionItemSetScript != null )
		{
			m_SkillDescriptionItemSetScript.Set( skill );
			// The list is cleared and the same description object is added back, then the arrow
			// slider is adjusted to the refilled list.
			m_SkillScrollList.ClearList( false );
			m_SkillScrollList.AddItem( m_SkillDescriptionItemSetScript.transform.parent.gameObject );
			m_SKillArrowSlider .GetComponent<ArrowSliderScript>().AdjustSlider();
		}
	}
	public void Set( SIM_ActplaySkillSetMenu.ConsumeList consume )
	{
		if( m_ItemDescriptionItemSetScript != null )
		{
			m_ItemDescriptionItemSetScript.Set( consume );
			m_ItemScrollList.ClearList( false );
			m_ItemScrollList.AddItem( m_ItemDescriptionItemSetScript.transform.parent.gameObject );
			m_ItemArrowSlider.GetComponent<ArrowSliderScript>().AdjustSlider();
		}
	}

	/// <summary>
	/// Skill brings the skill panel to z 0 and pushes the item panel to -100, Item does the
	/// reverse, None pushes both back, and any other value changes nothing.
	/// </summary>
	public void ChangePanel( StatusSkillItemSetApplicationScript.SetSkillType skill_type )
	{
		switch( skill_type )
		{
		case StatusSkillItemSetApplicationScript.SetSkillType.Skill:
			{
				Vector3 p = m_PanelSkill.transform.localPosition;
				p.z = 0.0f;
				m_PanelSkill.transform.localPosition = p;
				
				p = m_PanelItem.transform.localPosition;
				p.z = -100.0f;
				m_PanelItem.transform.localPosition = p;
			}
			break;
		case StatusSkillItemSetApplicationScript.SetSkillType.Item:
			{
				Vector3 p = m_PanelItem.transform.localPosition;
				p.z = 0.0f;
				m_PanelItem.transform.localPosition = p;
				
				p = m_PanelSkill.transform.localPosition;
				p.z = -100.0f;
				m_PanelSkill.transform.localPosition = p;
			}
			break;
		case StatusSkillItemSetApplicationScript.SetSkillType.None:
			{
				Vector3 p = m_PanelItem.transform.localPosition;
				p.z = -100.0f;
				m_PanelItem.transform.localPosition = p;
				
				p = m_PanelSkill.transform.localPosition;
				p.z = -100.0f;
				m_PanelSkill.transform.localPosition = p;
			}
			break;
		}
	}
}
