public enum ACT_FLY_TYPE : sbyte
{
	SIMPLE = 0,		// 直進
	MULTI_Y,		// 放物線（高さ）
	MULTI_XYZ,		// 目標位置へ
}
