/**
* スキル削除結果.
* 世界樹で使用する.
*/
public class SIM_SkillDeleteExec
{
	/// <summary>
	/// Monster state after a skill is deleted.
	/// </summary>
	public SIM_Monster base_monster;
}
