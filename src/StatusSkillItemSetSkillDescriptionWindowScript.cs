/*
 * Fills a skill description: name, level, a maturity or requirement line, SP cost, use limit and
 * description text. The learn-level label is always cleared.
 */
using UnityEngine;

[AddComponentMenu("")]
public class StatusSkillItemSetSkillDescriptionWindowScript : MonoBehaviour
{
	public SpriteText	m_SkillName;
	public SpriteText	m_SkillLv;
	public SpriteText	m_SkillDegree;
	
	public SpriteText	m_SkillLearnLv;
	public SpriteText	m_SkillSP;
	public SpriteText	m_SkillUseLimit;
	
	public SpriteText	m_SkillDescription;

	public void Set( SIM_ActplaySkillSetMenu.SkillList skill )
	{		
		m_SkillName.Text = StatusUtil.GetSkillName( skill.skill_id );
		
		m_SkillLv.Text = StatusUtil.MakeSkillLevelString( skill );

		m_SkillLearnLv.Text = string.Empty;//メッセージ有りませんでした
		// A skill that can be equipped shows its maturity. Otherwise a job level above 0, and then
		// a required skill id above 0, produces requirement text. If neither applies,
		// m_SkillDegree keeps its previous text.
		if( skill.bEquiPossible )
		{
			m_SkillDegree.Text = StatusUtil.MakeSkillMaturityString( skill );
		}
		else if( skill.case_job_level > 0 )
		{
			m_SkillDegree.Text = string.Format( "{0}{1}{2}", 
			                                    MLTable.GetString( MLMessageTable.ID_02254 ),
			                                    MLTable.GetString( MLMessageTable.ID_02249 ),
			                                    skill.case_job_level.ToString() );
		}
		else if( skill.case_skill_id > 0 )
		{
			m_SkillDegree.Text = string.Format( "{0}{1} {2}{3}",
			                                    MLTable.GetString( MLMessageTable.ID_02254 ),
				                                StatusUtil.GetSkillName( skill.case_skill_id ),
			                                    MLTable.GetString( MLMessageTable.ID_02247 ),
				                                skill.case_skill_level.ToString() );
		}
		
		
		
		m_SkillSP.Text = MLTable.GetString( MLMessageTable.ID_02250 ) + string.Format( " {0}", skill.skill_use_sp.ToString() );
		// A count of -1 shows "--" instead of a number.
		if( skill.skill_count == -1 )
		{
			m_SkillUseLimit.Text = MLTable.GetString( MLMessageTable.ID_02251 ) + string.Format( " {0}", "--" );
		}
		else
		{
			m_SkillUseLimit.Text = MLTable.GetString( MLMessageTable.ID_02251 ) + string.Format( " {0}", skill.skill_count.ToString() );
		}
		
		m_SkillDescription.Text = string.Format( "{0}", StatusUtil.GetSkillDescription( skill.skill_id ) );
	}
} 
