/// <summary>
/// Holds a static table of 34 consecutive ushort values, 2409 through 2442, in ascending order.
/// </summary>
public class CActEnemyDataName
{
	public static ushort[] s_act_enemy_data_name_tbl = {
		2409,
		2410,
		2411,
		2412,
		2413,
		2414,
		2415,
		2416,
		2417,
		2418,
		2419,
		2420,
		2421,
		2422,
		2423,
		2424,
		2425,
		2426,
		2427,
		2428,
		2429,
		2430,
		2431,
		2432,
		2433,
		2434,
		2435,
		2436,
		2437,
		2438,
		2439,
		2440,
		2441,
		2442
	};
}
