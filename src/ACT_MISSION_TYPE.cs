// ミッションの種類
public enum ACT_MISSION_TYPE
{
	NORMAL, 
	BOSS, 
	/// <summary>
	/// MAX is implicitly 2, the count of mission types; it names no mission.
	/// </summary>
	MAX,	
}
