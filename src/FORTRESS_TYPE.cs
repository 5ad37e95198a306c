/// <summary>
/// 主城タイプ (AppGlobal.GetFortressTypeFromTileId の値. 見つからなければ -1)
/// </summary>
public enum FORTRESS_TYPE
{
	NONE			= -1,
	FORTRESS_01		= 0,
}
