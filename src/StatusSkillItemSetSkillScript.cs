/*
 * Holds a skill type and id for one set-skill entry and, on tap, passes both to the callback given
 * to Set. The two-argument Set changes the ids but keeps any callback stored earlier; with none
 * stored a tap does nothing.
 */
using UnityEngine;

// 選択したアイテムにセットされているスキルのリストアイテム
[AddComponentMenu("")]
public class StatusSkillItemSetSkillScript : MonoBehaviour
{
	private int					m_SkillType;
	private int					m_SkillId;
	protected Callback			m_TapCallback;

	public delegate void Callback( int skill_type, int skill_id );

	public void Set(SIM_ActplaySkillSetMenu.SetSkills setSkill, Callback dlgt)
	{
		m_TapCallback = dlgt;
		m_SkillType = setSkill.skill_type;
		m_SkillId = setSkill.skill_id;
	}

	public void Set(int skill_type, int skill_id, Callback dlgt)
	{
		m_TapCallback = dlgt;
		m_SkillType = skill_type;
		m_SkillId = skill_id;
	}

	public void Set(int skill_type, int skill_id)
	{
		m_SkillType = skill_type;
		m_SkillId = skill_id;
	}

	private void Tap()
	{
		if( m_TapCallback != null ) {
			m_TapCallback( m_SkillType, m_SkillId );
		}
	}
}
