/// <summary>
/// Player attack codes with explicit values from -1 to 15; charge start is 15, after guard start at
/// 12 to 14, while the charge loop and charge ends sit at 8 to 11.
/// </summary>
public enum MANI_ATTACK_TYPE_PL : int
{
	NONE				= -1,
	ATTACK_MARU			=  0,
	ATTACK_BATU			=  1,
	ATTACK_SANKAKU		=  2,
	ATTACK_SIKAKU		=  3,
	ATTACK_KAIHI		=  4,			// 回避アタック
	GUARD_END_1			=  5,
	GUARD_END_2			=  6,
	GUARD_END_3			=  7,
	ATTACK_CHARGE_LP	=  8,			// charge攻撃1
	ATTACK_CHARGE_ED_1	=  9,			// charge攻撃終了
	ATTACK_CHARGE_ED_2	=  10,			// charge攻撃終了
	ATTACK_CHARGE_ED_3	=  11,			// charge攻撃終了
	GUARD_START_1		=  12,
	GUARD_START_2		=  13,
	GUARD_START_3		=  14,
	ATTACK_CHARGE_ST	=  15,			// charge攻撃開始
};
