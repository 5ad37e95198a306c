namespace Server
{
	/// <summary>
	/// 同盟の使用言語 (language). 値はサポート言語 (LangSupport) と同じ並び
	/// </summary>
	public enum ALLIANCE_LANGUAGE
	{
		JP	= 0,
		EN	= 1,
		ES	= 2,
		FR	= 3,
		IT	= 4,
		DE	= 5,
		RU	= 6,
		BR	= 7,
		ID	= 8,
	}
}
