public enum MANI_ATTACK : int
{
	/// <summary>
	/// Slots of the per-player general-purpose table (ActDef.ATK_HANYOU_MAX long).
	/// </summary>
	HP_STATE = 0,
	PAD_ROT_NUTRAL,
	TGT_CH_TYPE,
	TGT_CH_IDX,
	TGT_CH_NODE,
}
