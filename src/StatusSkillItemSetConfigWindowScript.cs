/*
 * Fills the skill-set configuration window from one SIM_ActplaySkillSetMenu record. The base skill
 * name goes into two labels and two main slot scripts, and six configured slots each get a name
 * label, an icon and a slot script. Set fills the whole window at once, and SetPart refreshes one
 * slot after it changes. Start runs once and, when the second skill set is disabled, hides the
 * second header and centres the first. GetConfigName turns a slot's type and id into display text.
 */
using UnityEngine;

[AddComponentMenu("")]
public class StatusSkillItemSetConfigWindowScript : MonoBehaviour
{
        public SpriteText	m_SkillName1;
	public SpriteText	m_SkillName2;
	public SpriteText	m_SkillName3;
	public SpriteText	m_SkillName4;
	public SpriteText	m_SkillName5;
	public SpriteText	m_SkillName6;
	public SpriteText	m_BaseSkillName1;
	public SpriteText	m_BaseSkillName2;
	
	public GameObject	m_SpriteNumber1;
	public GameObject	m_SpriteNumber2;
	public GameObject	m_SpriteNumber3;
	public GameObject	m_SpriteNumber4;
	public GameObject	m_SpriteNumber5;
	public GameObject	m_SpriteNumber6;
	
	public StatusSkillItemSetSkillScript m_SetSkillScript1;
	public StatusSkillItemSetSkillScript m_SetSkillScript2;
	public StatusSkillItemSetSkillScript m_SetSkillScript3;
	public StatusSkillItemSetSkillScript m_SetSkillScript4;
	public StatusSkillItemSetSkillScript m_SetSkillScript5;
	public StatusSkillItemSetSkillScript m_SetSkillScript6;
	
	public StatusSkillItemSetSkillScript m_SetSkillScriptMain1;
	public StatusSkillItemSetSkillScript m_SetSkillScriptMain2;

	/// <summary>
	/// Base icons all show the base skill; slot icons are indexed in step with set_skills, so
	/// m_SkillSetIcon must not be longer than set_skills.
	/// </summary>
	public StatusSkillSetIconScript[] m_SkillSetIconBase = null;
	public StatusSkillSetIconScript[] m_SkillSetIcon = null;

	public GameObject[] m_SkillSetTops = null;

	void Start()
	{
		// The Length check guards the index 1 access below; with fewer than two headers nothing is
		// changed.
		if( ActUIGlobal.GetInstance().EnableSkillSet2() == false &&
		    m_SkillSetTops.Length >= 2 )
		{
			m_SkillSetTops[1].SetActive( false );
			// The first header moves to the midpoint of both headers, e.g. x 0 and x 200 give x
			// 100, so the single remaining set sits centred.
			Vector3 pos = m_SkillSetTops[0].transform.position + m_SkillSetTops[1].transform.position;
			pos *= 0.5f;
			m_SkillSetTops[0].transform.position = pos;
			
			GameObject title = ActUIUtil.FindGameObject( m_SkillSetTops[0], "skill_title" );
			if( title != null ) title.SetActive( false );
		}
	}

	/// <summary>
	/// Returns without touching anything when data or its skill_list is null. Once set_skills is
	/// present, it must hold at least six entries, because slots 0 to 5 are read directly.
	/// </summary>
	public void Set( SIM_ActplaySkillSetMenu data, StatusSkillItemSetSkillScript.Callback dlgt )
	{
		if( data == null )	{ return; }
		if( data.skill_list == null ) { return; }
		
		string _Name = StatusUtil.GetSkillName( data.skill_id );
		m_BaseSkillName1.Text = _Name;
		m_BaseSkillName2.Text = _Name;
		
		// Past this point only the base names have been written; with no set_skills the slot
		// labels, icons and scripts keep their previous contents.
		if( data.set_skills == null ) { return; }

		m_SkillName1.Text = GetConfigName( data, data.set_skills[0].skill_id, data.set_skills[0].skill_type );
		m_SkillName2.Text = GetConfigName( data, data.set_skills[1].skill_id, data.set_skills[1].skill_type );
		m_SkillName3.Text = GetConfigName( data, data.set_skills[2].skill_id, data.set_skills[2].skill_type );
		m_SkillName4.Text = GetConfigName( data, data.set_skills[3].skill_id, data.set_skills[3].skill_type );
		m_SkillName5.Text = GetConfigName( data, data.set_skills[4].skill_id, data.set_skills[4].skill_type );
		m_SkillName6.Text = GetConfigName( data, data.set_skills[5].skill_id, data.set_skills[5].skill_type );

		if( m_SkillSetIconBase != null )
		{
			for( int i = 0; i < m_SkillSetIconBase.Length; ++i )
			{
				// Base icons get -1 as the count, the same value the item rows pass when no count
				// is shown.
				m_SkillSetIconBase[i].SetData( data.skill_id, -1 );// 基本スキルのidのみ
			}
		}
		if( m_SkillSetIcon != null )
		{
			for( int i = 0; i < m_SkillSetIcon.Length; ++i )
			{
				m_SkillSetIcon[i].SetData( data.set_skills[i].skill_id, data.set_skills[i].skill_count );
			}
		}

		// Every slot script gets the same callback dlgt, so all six slots report back through one
		// handler.
		m_SetSkillScript1.Set( data.set_skills[0], dlgt );
		m_SetSkillScript2.Set( data.set_skills[1], dlgt );
		m_SetSkillScript3.Set( data.set_skills[2], dlgt );
		m_SetSkillScript4.Set( data.set_skills[3], dlgt );
		m_SetSkillScript5.Set( data.set_skills[4], dlgt );
		m_SetSkillScript6.Set( data.set_skills[5], dlgt );
		// Both main slots are set with type 1, the value GetConfigName treats as a skill, and the
		// base skill id.
		m_SetSkillScriptMain1.Set( 1, data.skill_id, dlgt );
		m_SetSkillScriptMain2.Set( 1, data.skill_id, dlgt );

	}

	/// <summary>
	/// Refreshes one slot, where set_num is 1 to 6 and any other value does nothing. For example,
	/// set_num 3 gives set_index 2, which updates m_SkillName3, m_SetSkillScript3 and
	/// m_SkillSetIcon[2]. The slot script uses the type and id overload, so the callback given to
	/// Set stays in place.
	/// </summary>
	public void SetPart( int set_num, SIM_ActplaySkillSetMenu data )
	{
		int set_index = set_num - 1;
		switch( set_num )
		{
		case 1:
			m_SkillName1.Text = GetConfigName( data, data.set_skills[set_index].skill_id, data.set_skills[set_index].skill_type );
			m_SetSkillScript1.Set( data.set_skills[set_index].skill_type, data.set_skills[set_index].skill_id );
			m_SkillSetIcon[set_index].SetData( data.set_skills[set_index].skill_id, data.set_skills[set_index].skill_count );
			break;
		case 2:
			m_SkillName2.Text = GetConfigName( data, data.set_skills[set_index].skill_id, data.set_skills[set_index].skill_type );
			m_SetSkillScript2.Set( data.set_skills[set_index].skill_type, data.set_skills[set_index].skill_id );
			m_SkillSetIcon[set_index].SetData( data.set_skills[set_index].skill_id, data.set_skills[set_index].skill_count );
			break;
		case 3:
			m_SkillName3.Text = GetConfigName( data, data.set_skills[set_index].skill_id, data.set_skills[set_index].skill_type );
			m_SetSkillScript3.Set( data.set_skills[set_index].skill_type, data.set_skills[set_index].skill_id );
			m_SkillSetIcon[set_index].SetData( data.set_skills[set_index].skill_id, data.set_skills[set_index].skill_count );
			break;
		case 4:
			m_SkillName4.Text = GetConfigName( data, data.set_skills[set_index].skill_id, data.set_skills[set_index].skill_type );
			m_SetSkillScript4.Set( data.set_skills[set_index].skill_type, data.set_skills[set_index].skill_id );
			m_SkillSetIcon[set_index].SetData( data.set_skills[set_index].skill_id, data.set_skills[set_index].skill_count );
			break;
		case 5:
			m_SkillName5.Text = GetConfigName( data, data.set_skills[set_index].skill_id, data.set_skills[set_index].skill_type );
			m_SetSkillScript5.Set( data.set_skills[set_index].skill_type, data.set_skills[set_index].skill_id );
			m_SkillSetIcon[set_index].SetData( data.set_skills[set_index].skill_id, data.set_skills[set_index].skill_count );
			break;
		case 6:
			m_SkillName6.Text = GetConfigName( data, data.set_skills[set_index].skill_id, data.set_skills[set_index].skill_type );
			m_SetSkillScript6.Set( data.set_skills[set_index].skill_type, data.set_skills[set_index].skill_id );
			m_SkillSetIcon[set_index].SetData( data.set_skills[set_index].skill_id, data.set_skills[set_index].skill_count );	
			break;
		}
	}

	/// <summary>
	/// Type 1 gives a skill name, type 2 a consumable item name, and any other type an empty
	/// string, so an empty slot shows a blank label.
	/// </summary>
	private string GetConfigName( SIM_ActplaySkillSetMenu data, int search_id, int skill_type )
	{
		string _str;
		if( skill_type == 1 ) //スキル
		{
			_str = StatusUtil.GetSkillName( search_id );
		}else if( skill_type == 2 ) //消費アイテム
		{
			_str = StatusUtil.GetItemName( search_id );
		}else
		{
			_str = string.Empty;
		}
		return _str;
	}
}
