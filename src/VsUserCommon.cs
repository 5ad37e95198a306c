/// <summary>
/// 共通テキストID. 1808 is the day unit ServerWebAccessMain.GetStringFromSecondToDay shows.
/// </summary>
public enum VsUserCommon
{
	COMMON_DAY_SHORT = 1808,	// 日
}
