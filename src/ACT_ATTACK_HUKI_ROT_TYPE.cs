public enum ACT_ATTACK_HUKI_ROT_TYPE : sbyte
{
	/// <summary>
	/// The values agree with ACT_HUKI_MUKI_TYPE, the type of ActAttackHitData.huki_rot_type.
	/// </summary>
	NORMAL = 0,
	HIT_POS,		// 当たった位置から吹っ飛ぶ
}
