/// <summary>
/// Position bits of a unit's placement mask: bits 0-2 the front row, bits 3-5 the back row.
/// </summary>
public static class UtilDataSetter
{
	public const int MONSTER_POS_NUM = 6;

	public const int BIT_POS0 = 1 << 0;
	public const int BIT_POS1 = 1 << 1;
	public const int BIT_POS2 = 1 << 2;
	public const int BIT_POS3 = 1 << 3;
	public const int BIT_POS4 = 1 << 4;
	public const int BIT_POS5 = 1 << 5;
}
