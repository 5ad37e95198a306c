/// <summary>
/// Titan AI enums: a positioning mode, attack-think entries grouped by HP thresholds and by C, L
/// and R prefixes, a left/right side with NONE, and a charge phase.
/// </summary>
public enum TITAN_AI_MODE
{
	CENTER,
	LEFT,
	RIGHT,
	CENTER_BSK,
}

public enum TITAN_ATK_THINK
{
	HP_75,
	HP_50,
	HP_25,
	HP_10,
	C_STR_ATK_CLOSE,
	C_STR_ATK_LONG,
	C_CLOSE_L,
	C_CLOSE_R,
	C_LONG_L,
	C_LONG_R,
	L_STR_ATK_CLOSE,
	L_STR_ATK_LONG,
	L_CLOSE,
	L_LONG,
	R_STR_ATK_CLOSE,
	R_STR_ATK_LONG,
	R_CLOSE,
	R_LONG,
}

public enum TITAN_LR_SIDE
{
	NONE,
	LEFT,
	RIGHT,
}

public enum TITAN_PHASE_CHARGE
{
	NONE,
	CHARGE,
	CHARGE_END,
}
