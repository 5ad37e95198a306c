/// <summary>
/// 砦の種類(AppGlobal.GetFortressTypeFromTileIdの値、-1はなし).
/// </summary>
public enum FORTRESS_TYPE
{
	NONE = -1,
	FORTRESS_01 = 0,
}
