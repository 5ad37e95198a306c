/// <summary>
/// Skill ids the battle animation log treats apart.
/// </summary>
public class SkillDataBase
{
	public enum SKILL_ID_VAL
	{
		// Skill 0 is the plain attack of M-SKL (see ReportParseBattle), played as an attack.
		ID_EVENT_ACT_BREAK_WALL		= 0,
		ID_EVENT_PHYSICS_BREAK_WALL	= 0,
	}
}
