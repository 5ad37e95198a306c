/// <summary>
/// UI文字列ID: ML_UI_(screen)_(id), the id being the last number of the name.
/// </summary>
public class ML_TABLE
{
	public const ushort ML_UI_17113_00078 = 78;
	public const ushort ML_UI_17114_00079 = 79;
	public const ushort ML_UI_17122_00143 = 143;
	public const ushort ML_UI_17124_00145 = 145;
	public const ushort ML_UI_17124_00146 = 146;
	public const ushort ML_UI_17125_00147 = 147;
	public const ushort ML_UI_17125_00148 = 148;
}
