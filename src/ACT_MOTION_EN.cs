// 敵モーションID
public enum ACT_MOTION_EN : short
{
	/// <summary>
	/// NONE is -1, outside the real motion IDs that start at IDLE = 0; the enum is backed by short.
	/// </summary>
	NONE = -1,
	IDLE = 0,
	ATTACK01 = 1,
	ATTACK02 = 2,
	ATTACK03 = 3,
	ATTACK04 = 4,
	ATTACK05 = 5,
	ATTACK06 = 6,
	ATTACK07 = 7,
	ATTACK08 = 8,
	ATTACK09 = 9,
	ATTACK10 = 10,
	/// <summary>
	/// Each IMnn group takes three consecutive IDs in ST, LP, ED order, so IMnn_ST = 11 + 3*(nn-1):
	/// IM03_ST = 17.
	/// </summary>
	IM01_ST = 11,
	IM01_LP = 12,
	IM01_ED = 13,
	IM02_ST = 14,
	IM02_LP = 15,
	IM02_ED = 16,
	IM03_ST = 17,
	IM03_LP = 18,
	IM03_ED = 19,
	IM04_ST = 20,
	IM04_LP = 21,
	IM04_ED = 22,
	IM05_ST = 23,
	IM05_LP = 24,
	IM05_ED = 25,
	IM06_ST = 26,
	IM06_LP = 27,
	IM06_ED = 28,
	GUARD = 29,
	EMOTION01 = 30,
	EMOTION02 = 31,
	EMOTION03 = 32,
	EMOTION04 = 33,
	EMOTION05 = 34,
	SMN_START = 35,
	SMN_END = 36,
	APPEAR = 37,
	RUN = 38,
	WALK_BACK = 39,
	WALK_FRONT = 40,
	WALK_LEFT = 41,
	WALK_RIGHT = 42,
	YARARE_F_DOWN_D = 43,
	YARARE_F_DOWN_L = 44,
	YARARE_B_DOWN_D = 45,
	YARARE_B_DOWN_L = 46,
	FUKI_F_START = 47,
	FUKI_B_START = 48,
	FUKI_AO_LOOP = 49,
	FUKI_UT_LOOP = 50,
	FUKI_DOWN_AO = 51,
	FUKI_DOWN_UT = 52,
	DOWN_IDLE_AO = 53,
	DOWN_IDLE_UT = 54,
	DOWN = 55,
	DEAD = 56,
	OKI_AO = 57,
	OKI_UT = 58,
	YARARE_ATTACK = 59,
	/// <summary>
	/// MAX is implicitly 60, one past YARARE_ATTACK, so it equals the count of motions from IDLE
	/// up.
	/// </summary>
	MAX,
}
