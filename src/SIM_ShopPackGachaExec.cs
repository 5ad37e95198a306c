/// <summary>
/// Result of one draw from a pack.
/// </summary>
public class SIM_ShopPackGachaExec {
	public int actplay_level;
	public int monster_now;
	public int monster_max;
	public int id;					// 引いたパックのid
	public int ticket_num;			// 持っているチケットの量
	public SIM_ResourceData resource;	// 引いた後のポイント等
	/// <summary>
	/// One entry for each prize drawn.
	/// </summary>
	public Element[] element;		// 出た奴ら
	public int next_multi_num;		// 10連に足りない回数
	public string[] telop;

	public class Element {
		public int prize_type;	// 特殊景品か        1: プレミアムチケット
		public int prize_id;	// それのid
		/// <summary>
		/// Unique id of the monster added by this prize.
		/// </summary>
		public int add_u_id;	// added monster uid
		public SIM_Monster monster;
	}
}
