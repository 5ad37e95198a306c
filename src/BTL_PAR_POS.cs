/// <summary>
/// Placement bits of a unit in the battle log: bits 0-2 the front row, bits 3-5 the back row.
/// </summary>
public enum BTL_PAR_POS
{
	FORWORD_DEFENCE	= 1 << 0,
	FORWORD_CENTER	= 1 << 1,
	FORWORD_OFFENCE	= 1 << 2,
	BACK_DEFENCE	= 1 << 3,
	BACK_CENTER		= 1 << 4,
	BACK_OFFENCE	= 1 << 5,
}
