public enum ACT_ENB_ATK : short
{
	/// <summary>
	/// NONE is -1; CalcThinkAttackId_ID takes 0 up to MAX-1 as a valid attack.
	/// </summary>
	NONE = -1,
	MAX,
}
