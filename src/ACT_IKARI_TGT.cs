public enum ACT_IKARI_TGT : sbyte
{
	NONE = 0,
	TEKI,		// 攻撃した敵
	TEKI_ALL,		// 敵全体
}
