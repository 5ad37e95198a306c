public enum ACT_FB_TYPE : sbyte
{
	FRONT = 0,		// 正面
	BACK,		// 背面
}
