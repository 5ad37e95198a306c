public enum ACT_ENB_AI : short
{
	/// <summary>
	/// NONE is -1, so the first boss AI is 0 and serves directly as the index into the boss AI
	/// table.
	/// </summary>
	NONE = -1,
	GD_ONE_ATTACK1,		// God Dullahan 攻撃
	GD_ONE_ATTACK2,		// God Dullahan 攻撃
	TG_ONE_ATTACK1,		// Tough Growganoth 攻撃
	TG_ONE_ATTACK2,		// Tough Growganoth 攻撃
	DESTR_ONE_ATTACK1,		// デストロ 攻撃
	DESTR_ONE_ATTACK2,		// デストロ 攻撃
	DESTR_ONE_ATTACK3,		// デストロ 攻撃
	DESTR_ONE_ATTACK4,		// デストロ 攻撃
	DESTR_TWO_ATTACK1,		// デストロ＆女神リンティ 攻撃
	DESTR_TWO_ATTACK2,		// デストロ＆女神リンティ 攻撃
	MAX,
}
