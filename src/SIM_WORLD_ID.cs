/// <summary>
/// 領地の種類 (type). 2:拠点, 3:建造物 (sub_type は SIM_BUILD_TYPE)
/// </summary>
public enum SIM_WORLD_ID
{
	TOWN			= 2,
	BUILD			= 3,
}
