namespace Server
{
	/// <summary>
	/// 同盟の使用言語 (language). 値はプロフィールの使用言語 (ProfileTopWindowItemScript) と同じ番号
	/// </summary>
	public enum ALLIANCE_LANGUAGE
	{
		JP	= 0,
		EN	= 1,
		ES	= 4,
		FR	= 6,
		IT	= 5,
		DE	= 3,
		RU	= 2,
		BR	= 8,
		ID	= 7,
	}
}
