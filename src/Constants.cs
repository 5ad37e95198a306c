/// <summary>
/// 定数
/// </summary>
public class Constants
{
	/// <summary>
	/// ガチャ種別. The numbers are the g1_type..g3_type values ShopPackData reads: 1, 4 and 5 spend
	/// tickets, 2 crystals, 3 cp.
	/// </summary>
	public enum ShopPackType
	{
		NORMAL_A = 1,			// チケット
		N_CRYSTAL = 2,			// クリスタル
		CP = 3,					// CP
		NORMAL_SUPER_RARE = 4,	// チケット
	}
}
