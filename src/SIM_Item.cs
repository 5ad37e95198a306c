/// <summary>
/// Plain data for one equipment item: five prefix pairs p1t/p1b to p5t/p5b, gem counts with their
/// needed counts, and nested monster and effect arrays.
/// </summary>
public class SIM_Item {
	public int uniq_id;			// 装備品固有ID
	public int item_id;			// マスターとの紐づけ用 ( is_mater:0, is_material:0のitemはこのitem_idに0が入る　理由は不明）
	public int equip_level;		// 鍛冶屋のlevelが入てる
	public int is_equip_now;	// ?該当するユーザーが装備してる場合1
	public int is_set;
	public int is_unset;
	public int is_sell;			// 売却フラグ
	public int crystal;			// 売却価格
	public int p1t;			// プレフィックス1 タイプ id
	public int p1b;			// プレフィックス1 タイプ num
	public int p2t;
	public int p2b;
	public int p3t;
	public int p3b;
	public int p4t;
	public int p4b;
	public int p5t;
	public int p5b;
	/// <summary>
	/// The gem fields start explicitly at zero, the same value gem_max and p1a to p3a get from the
	/// int default.
	/// </summary>
	public int gem_red = 0;
	public int gem_blue = 0;
	public int gem_green = 0;
	public int gem_red_need = 0;
	public int gem_blue_need = 0;
	public int gem_green_need = 0;
	public int gem_max;
	public int p1a;
	public int p2a;
	public int p3a;

	/// <summary>
	/// Both arrays stay null until assigned.
	/// </summary>
	public SIM_Monster[] monsters;
	public SIM_Effect[] effects;

	public class SIM_Monster {
		public int status;
		public int uniq_id;		// 装備しているユーザーの固有 id
		public int monster_id;	// 装備しているユーザーのマスターid
	};

	public class SIM_Effect {
		public int type;	// 特効の種類
		public int value;
	}
}
