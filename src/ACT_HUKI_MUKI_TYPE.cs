public enum ACT_HUKI_MUKI_TYPE : sbyte
{
	/// <summary>
	/// The values agree with ACT_ATTACK_HUKI_ROT_TYPE, which ActMain compares by number.
	/// </summary>
	NORMAL = 0,
	HIT_POS,
}
