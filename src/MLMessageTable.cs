/// <summary>
/// メッセージ文字列ID (the numbers in their names).
/// </summary>
public class MLMessageTable
{
	public const ushort ID_02247 = 2247;
	public const ushort ID_02249 = 2249;
	public const ushort ID_02250 = 2250;
	public const ushort ID_02251 = 2251;
	public const ushort ID_02254 = 2254;
	public const ushort ID_02255 = 2255;
	public const ushort ID_02256 = 2256;
	public const ushort ID_02788 = 2788;
}
