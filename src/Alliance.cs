/// <summary>
/// ユーティリティクラス
/// 
/// GameStateManageを継承しない
/// </summary>
public static class Alliance
{
    /// <summary>
    /// Maps a recruitment flag to its display name in the message table: 0 to 3 each pick their own
    /// entry, and any other value, such as -1 or 4, falls back to one shared entry.
    /// </summary>
    public static string GetRecruitmentStateName(int recruit_flg)
    {
        switch (recruit_flg)
        {
            case 0:		// 自由加入
                return MLTable.GetString(1467);
            case 1:		// 要審査
                return MLTable.GetString(1465);
            case 2:		// 紹介制
                return MLTable.GetString(1466);
            case 3:		// 非公開
                return MLTable.GetString(1468);
            default:
                return MLTable.GetString(937);
        }
    }

    /// <summary>
    /// Same flag mapping as GetRecruitmentStateName, but into a separate set of short comment
    /// entries, with its own fallback for out-of-range flags.
    /// </summary>
    public static string GetRecruitmentStateCommentShort(int recruit_flg)
    {
        switch (recruit_flg)
        {
            case 0:		// 自由加入
                return MLTable.GetString(107);
            case 1:		// 要審査
                return MLTable.GetString(105);
            case 2:		// 紹介制
                return MLTable.GetString(106);
            case 3:		// 非公開
                return MLTable.GetString(108);
            default:
                return MLTable.GetString(100);
        }
    }
}
