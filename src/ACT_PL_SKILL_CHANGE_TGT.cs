public enum ACT_PL_SKILL_CHANGE_TGT : sbyte
{
	/// <summary>
	/// Compared by number with ActPlayerSkillData.skill_change_tgt; D_CORRECTION follows the last
	/// target of ACT_SKILL_CHANGE_TGT (CURSE, 14).
	/// </summary>
	D_CORRECTION = 15,		// 距離補正
}
