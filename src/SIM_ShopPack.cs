/// <summary>
/// A shop pack offering up to three draw buttons, g1 to g3, each with the same set of fields.
/// </summary>
public class SIM_ShopPack {
	/// <summary>
	/// status の値. 2:表示・実行共に不可
	/// </summary>
	public static class Status {
		public const int STATUS_HIDE = 2;
	}

	/// <summary>
	/// g1_type から g3_type の値. 3:CP
	/// </summary>
	public enum BuyType {
		BUYTYPE_CP = 3,
	}

	public int id;					// パックid
	public int level;				// g1のlvっぽい
	public int g1_type;				// 1:ポイント ガチャ?				// 				10:スプリガン大神殿 ガチャ	20:バベスフィアン神殿	30:白き神殿の武器防具ガチャ		40:トリーシアの石板ガチャ
	public int g1_ticket_type;		// ticketの種類? 0 ポイント	1 プレミアムチケット	10スプリガン大神殿ガチャ	20バベスフィアン神殿ガチャ	30:白き神殿の武器防具チケット	40:トリーシア石板チケット

	public int g1_point_base;		// ガチャを見ると1合成ガチャが125だから他のガチャのべース値が入ってるかも
	public int g1_point;			// ポイントで引く(単発)の消費ポイント
	public int g1_multi_num;		// 10回引く(5連)	の回数
	public int g1_card_num;			// 10回引く(5連)	の回数
	public string g1_button_name;	// ボタンの名前

	public string g1_ticket_name;	// チケットの名前
	public int g1_ticket_num;		// チケット単発


	/// <summary>
	/// Second draw option, laid out the same as g1.
	/// </summary>
	public int g2_type;
	public int g2_ticket_type;

	public int g2_point_base;
	public int g2_point;
	public int g2_multi_num;
	public int g2_card_num;
	public string g2_button_name;

	public string g2_ticket_name;
	public int g2_ticket_num;


	/// <summary>
	/// Third draw option, laid out the same as g1.
	/// </summary>
	public int g3_type;
	public int g3_ticket_type;

	public int g3_point_base;
	public int g3_point;
	public int g3_multi_num;
	public int g3_card_num;
	public string g3_button_name;

	public string g3_ticket_name;
	public int g3_ticket_num;

	public int status;
	/// <summary>
	/// Tickets the player holds, kept apart from the per-button ticket counts.
	/// </summary>
	public int ticket_num;			// 持っているチケット
	public int is_ticket_only;		// 10連でチケットのみ使用する場チケットのタイプ	

	public string message;
	public string name;

	public string image;
	public string term_message;	

	public int is_box;
}
