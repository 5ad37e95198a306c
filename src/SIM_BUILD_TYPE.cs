/// <summary>
/// 建造物の種類 (SIM_WORLD_ID.BUILD の sub_type). 0:ギルド(拠点扱い)
/// </summary>
public enum SIM_BUILD_TYPE
{
	TOWN			= 0,
}
